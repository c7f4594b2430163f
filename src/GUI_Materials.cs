using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Greys every Graphic under it, inactive ones too, and gives each its own material back.
/// </summary>
public class GUI_Materials : MonoBehaviour {

	[SerializeField]
	private Material grayMaterial;

	Graphic[] graphics;
	Material[] materials;

	//第一次调用时记下原材质
	void GetGraphics(){
		graphics=GetComponentsInChildren<Graphic>(true);
		materials=new Material[graphics.Length];
		for(int i=0;i<graphics.Length;i++){
			materials[i]=graphics[i].material;
		}
	}

	public void SetGrayShader(){
		if(graphics==null)
			GetGraphics();
		foreach(Graphic g in graphics){
			g.material=grayMaterial;
		}
	}

	public void CancelGrayShader(){
		if(graphics==null)
			GetGraphics();
		for(int i=0;i<graphics.Length;i++){
			graphics[i].material=materials[i];
		}
	}
}
