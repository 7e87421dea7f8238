using UnityEngine;

public class SmokeMoving : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        

        GameObject go = GameObject.Find("train");
        move moveScript = (move)go.GetComponent(typeof(move));
        
        float roundedSpeed = Mathf.Round(moveScript.speed2);
        if (roundedSpeed > 0)
        {
          
            // The buffer is sized from the live count so GetParticles can fill every current
            // particle.
            ParticleSystem.Particle[] points = new ParticleSystem.Particle[particleSystem.particleCount];
            int numParticlesAlive = particleSystem.GetParticles(points);

            // Both bounds are negative, so smoke drifts backward faster as speed rises; at speed 15
            // the range is -2 to -3.
            float min = roundedSpeed / 7.5f * -1;
            float max = roundedSpeed / 5f * -1;
            for (int i = 0; i < numParticlesAlive; i++)
            {
                float x = Random.Range(min, max);
                // Upward drift between 0.5 and 1 regardless of speed.
                float y = Random.Range(1f, 0.5f);

                points[i].velocity = new Vector3(x, y, 0.0f);
            }

            particleSystem.SetParticles(points, numParticlesAlive);
            // Emission grows with speed; at speed 0 this line is skipped, and at 30 it gives 60.
            particleSystem.emissionRate = (roundedSpeed+10)*1.5f;
        }
	}
	
}
