/*
 * Holds an Inspector-set Image and event callback for an arsenal icon, with no per-frame logic.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UI_Arsenal3DIconImageUI : MonoBehaviour {
	public Image image;
	public Cyvotor_EventCallback eventCallback;

	void Awake () {

	}

	void Update () {
	}
}
