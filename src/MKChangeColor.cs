/*
 * Recolours a model hierarchy. changeColorToRed walks this transform and its descendants. On each
 * object with a MeshRenderer or SkinnedMeshRenderer, its materials get Custom/BlueColorShader
 * tinted with _color for true, or Unlit/Texture for false. True also spawns effectObj 5 units
 * above, parented and named effect, so its renderers are skipped like those of Shadow, JetA_New
 * and HpBar.
 */
using UnityEngine;

public class MKChangeColor : MonoBehaviour {
	
	private Color color;
	public Color _color=Color.red;
	public GameObject effectObj;
	public GameObject hpBar;
	
	public void changeColorToRed (bool b) {
		if(b)
		  color = _color;
		else
			color = Color.white;
		 
		TranObject(this.transform);
		
		if(b && effectObj){
		Transform mTran = this.transform;
		GameObject obj = Instantiate(effectObj, new Vector3(mTran.position.x,mTran.position.y+5.0f,mTran.position.z), Quaternion.identity) as GameObject;
		obj.name = "effect";
		obj.transform.parent = this.transform;
		}
	}
	
	
	private void TranObject(
		Transform _transform)
	{
		Component[] all_comp = _transform.GetComponents<Component>();
		for(int n=0; n<all_comp.Length; n++) {
			if(all_comp[n].GetType() == typeof(MeshRenderer) ||
				all_comp[n].GetType() == typeof(SkinnedMeshRenderer)){
				ChangeShader(_transform.renderer);
				break;
			}
		}
		
		foreach (Transform child in _transform) {
			TranObject(child);
		}
	}
	
	private void ChangeShader(Renderer obj) {
 
		foreach (Material n_mate in obj.renderer.materials) {
			if(obj.name=="effect" || 
				   obj.name == "Shadow" || 
				   obj.name == "JetA_New" || 
				   obj.name =="HpBar")continue;
			
			// White marks the reset case, so a _color of white makes true act like false apart
			// from the spawned effect.
			if(color!=Color.white){
			 n_mate.shader = Shader.Find("Custom/BlueColorShader");
  		 n_mate.color = color;
			}else{
				n_mate.shader = Shader.Find("Unlit/Texture");
			}
		}
	}
}
