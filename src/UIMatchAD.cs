using UnityEngine;

public class UIMatchAD : MonoBehaviour
{
    public int mul = 1;
    private int adHeight;
    private Vector3 startPos;
    // Use this for initialization
    void Start()
    {
        startPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        // Repositions only when the banner height changes, offsetting y from the start position by
        // height * mul, e.g. 120 * 1 = 120.
        if (adHeight != ADManager.ADHeight)
        {
            adHeight = ADManager.ADHeight;
            transform.localPosition = new Vector3(startPos.x, startPos.y + (adHeight * mul), startPos.z);
        }
    }
}
