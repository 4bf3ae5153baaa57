/*
 * Makes an object and its descendants see-through: each material with a _Color property on any
 * MeshRenderer or SkinnedMeshRenderer gets its alpha set to transparent and switches to
 * Transparent/Diffuse.
 */
using UnityEngine;

/*  MTransparency.cs
 * マテリアルを透明にするスクリプト
 */

public class MTransparency : MonoBehaviour {
	public float transparent = 0.5f;
	
	// 素材を透明にする
	public void TranspareSelfObject() {
		TranObject(this.transform);
	}
	
	// オブジェクトを透明にする
	private void TranObject(
		Transform transf)
	{
 		
		Component[] all_comp = transf.GetComponents<Component>();
		for(int n=0; n<all_comp.Length; n++) {
			if(all_comp[n].GetType() == typeof(MeshRenderer) ||
				all_comp[n].GetType() == typeof(SkinnedMeshRenderer)){
				ChangeShader(transf.renderer);
				break;
			}
		}
		
		foreach (Transform child in transf) {
			TranObject(child);
		}
	}
	
	// シェーダーを透明にする
	private void ChangeShader(Renderer obj) {
 
		foreach (Material n_mate in obj.renderer.materials) {
			
			// Materials without _Color keep both their colour and their shader.
			if(n_mate.HasProperty("_Color")){
			 var col = n_mate.color;
  		 col.a = transparent;
  		 n_mate.color = col;
			
  		 n_mate.shader = Shader.Find("Transparent/Diffuse");
			}
		}
	}
}
