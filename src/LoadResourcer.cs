/*
 * Builds child objects from the prefabs listed in _path, through editor context-menu commands.
 * Each prefab is loaded with Resources.Load and instantiated under this transform with zero local
 * position and rotation and unit scale. It is named after its prefab and kept in curObject, which
 * DeleteAllObject destroys and clears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class LoadResourcer : MonoBehaviour {
 public List<GameObject> curObject;

  public List<GameObject> _object;
	public List<string>_path;
	public List<Vector3> _position;
	public List<Vector3> _angle;
	public List<Vector3> _scale;


	[ContextMenu("4 DeleteAllObject")]
	public void DeleteAllObject(){
		foreach(GameObject obj in curObject){
			Destroy( obj );
		}
		curObject = new List<GameObject>();
	}

	 
  [ContextMenu("5 BuildAllObject")]
  public void BuildAllObject()
  {
    curObject = new List<GameObject>();
		foreach( string _name in _path){
			// Resources.Load expects paths relative to a Resources folder: "Resources/Ui/Menu"
			// becomes "Ui/Menu".
			var prefab = Resources.Load( _name.Replace("Resources/",string.Empty), typeof(GameObject) ) as GameObject;
			GameObject obj = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			obj.transform.parent = transform;
			obj.name = prefab.name;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localEulerAngles = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			
      curObject.Add(obj);
		}
  }
}
