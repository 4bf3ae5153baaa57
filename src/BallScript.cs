/*
 * Each time the object is enabled, gives it a random texture from _textures and, if _rotation is
 * set, a random Z roll with Y fixed at 180.
 */
using UnityEngine;

public class BallScript : MonoBehaviour
{
    public MeshRenderer _render;
    public Texture[] _textures;
    public bool _rotation = true;

    private void OnEnable()
    {
        RandomColor();
    }

    public void RandomColor()
    {
        _render.material.mainTexture = _textures[Random.Range(0, _textures.Length)];
        if (_rotation)
        {
            transform.localEulerAngles = new Vector3(0, 180, Random.Range(0, 360));
        }
    }
}
