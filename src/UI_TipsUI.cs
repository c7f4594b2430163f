/*
 * Singleton tip popup: Show with a string sets the message, shows the panel and plays its tween.
 * It hides itself in Awake, so it starts invisible.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TipsUI : Cyvotor_ComponentSingletonObject<UI_TipsUI>
{

    public Text text;
    public Image icon;

    Cyvotor_TweenRuntime tween;

    public override void Awake()
    {
        base.Awake();
        // The tween must sit on the same object, because every Show plays it.
        tween = GetComponent<Cyvotor_TweenRuntime>();
        Hide();
    }


    // Update is called once per frame
    void Update()
    {

    }

    public void Show(string textStr)
    {
        text.text = textStr;
        Show();
    }

    public override void Show()
    {
        base.Show();
        tween.Play();
    }

}
