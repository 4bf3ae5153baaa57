using UnityEngine;

/// <summary>
/// One-shot effect: it emits for duration seconds after being enabled, then destroys itself once
/// every emitter is empty.
/// </summary>
public class CachedEffect : MonoBehaviour {

    public float duration = 0.2f;  //一个特效播放时间，如需修改可直接填写Inspector的Duration一栏

	float	startTime;
	ParticleEmitter[]	cEmitters;
    GameObject[] childs;

	void Awake(){
        // Children are cached at Awake, so children added later are not re-activated in OnEnable.
        childs =new GameObject[this.transform.GetChildCount()];
        for(int i=0;i<this.transform.GetChildCount();i++)
        {
            childs[i] = this.transform.GetChild(i).gameObject;
        }

		cEmitters = this.gameObject.transform.GetComponentsInChildren<ParticleEmitter>();
      foreach (ParticleEmitter emitter in cEmitters)
        {
            // Emission stays off until OnEnable, so the effect starts at enable time rather than
            // at creation.
            emitter.emit = false;
        }

	}	
	
	void Update () {
		if(startTime+duration<Time.time){
			//when duration time is reach, emitter have to stop emit particles, 
			//and destroy the cached effect if no particle exist
			//ps: "cached" is a simple version of particle effect pooling
			int  pCount = 0;
			foreach(ParticleEmitter emitter in cEmitters){
				if(emitter!=null){
					emitter.emit = false;
					// Destroyed emitters are skipped and count as zero particles.
					pCount += emitter.particleCount;
				}
			}		
			if(pCount<=0){
				// This destroys rather than deactivates, so the object cannot be enabled and
				// reused afterwards.
				Destroy(gameObject);
			}
		}
	}
  
    void OnEnable()
    {
        // Re-enabling restarts the duration window from the current time.
        startTime = Time.time;
        foreach (GameObject child in childs)
        {
            child.active = true;
        }
        foreach (ParticleEmitter emitter in cEmitters)
        {
            emitter.emit = true;
        }
    }

    void OnDisable()
    {
        foreach (ParticleEmitter emitter in cEmitters)
        {
            if (emitter)
            {
                emitter.emit = false;
            }
        }
    }

}
