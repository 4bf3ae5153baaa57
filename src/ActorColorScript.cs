/*
 * Searches this object's hierarchy depth-first for the first SkinnedMeshRenderer whose object name
 * contains "_Body" and takes its material's main texture. Once the frame ends, it swaps in a copy
 * of that texture with random yellow pixels. The shared finded flag stops the recursion after the
 * first match. Copy is a coroutine because it waits for WaitForEndOfFrame before reading pixels.
 */
using UnityEngine;
using System.Collections;

public class ActorColorScript : MonoBehaviour {
    public Material _mainMaterial;
    public bool finded;
    public Texture2D _testTexture;
    public Texture2D _defineTexture;
    public Texture2D _createTexture;
    public Texture2D _mixTexture;

    // Use this for initialization
    void Start () {
        finded = false;
        FindMainMaterial (transform);
    }

    void FindMainMaterial( Transform _transform ){
        // After a match, every later recursive call returns here, so only the first "_Body"
        // renderer in depth-first order is used.
        if( finded ) return;

        SkinnedMeshRenderer _renderer = _transform.GetComponent<SkinnedMeshRenderer>();
        if( _renderer != null && _transform.name.IndexOf("_Body") != -1 ){
            Debug.Log( _transform.name);
            _mainMaterial = _renderer.material;
            _defineTexture = _mainMaterial.GetTexture("_MainTex") as Texture2D;
            TestCopy();
            finded = true;
        }

        foreach( Transform _child in _transform ){
            FindMainMaterial( _child );
        }
    }

    void TestCopy(){
        StartCoroutine("Copy");
    }

    public IEnumerator Copy(){
        yield return new WaitForEndOfFrame();
        Color[] colorArrayCropped = _defineTexture.GetPixels(0, 0, _defineTexture.width, _defineTexture.height);
        _createTexture = new Texture2D( _defineTexture.width, _defineTexture.height, TextureFormat.ARGB32, false );
        _createTexture.SetPixels(colorArrayCropped);
        Vector2 _texturePosition = new Vector2( 0.0f, 0.0f );
        // The int Random.Range(0,10) excludes 10, so each pixel has a 1-in-10 chance of turning
        // yellow. A 256x256 texture gets about 6554 yellow pixels.
        for( int i=0; i<_defineTexture.height; i++ ){
            for( int j=0; j<_defineTexture.width; j++ ){
                Color _color = Color.yellow;
                if( Random.Range(0,10) == 0 ){
                    _createTexture.SetPixel( j, i, _color );
                }
            }
        }
        _createTexture.Apply();
        _mainMaterial.mainTexture = _createTexture;
    }
    

    /// <summary>
    /// Changes, in place, only pixels exactly equal to Color.clear (all four channels 0) and
    /// returns the same texture. The caller still has to call Apply.
    /// </summary>
    public Texture2D FillInClear(Texture2D tex2D, Color whatToFillWith) {
        //Loop through all the pixels
        for (int xx = 0; xx < tex2D.width; xx++) {
            for (int yy = 0; yy < tex2D.height; yy++) {
                //If we find a cleared out pixel
                if (tex2D.GetPixel(xx, yy) == Color.clear) {
                    tex2D.SetPixel(xx, yy, whatToFillWith);
                }
            }
        }
        return tex2D;
    }
}
