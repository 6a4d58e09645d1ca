/*
 * Spreads the particle sprites evenly around a random starting angle and moves each outward along
 * its own direction at a speed that keeps growing. Start fixes the directions once, and
 * FixedUpdate advances the particles and sends any that leave the screen to DestroyParticles.
 * DestroyParticles detaches a particle, destroys it a second later, and destroys the whole object
 * if every array entry is already null. The object is destroyed after three seconds in any case.
 */
using UnityEngine;

public class JuiceBossBomb : MonoBehaviour
{
    public PackedSprite[]	PS_Particles;
    private Vector3[]		Direction;

    public float			MovingSpeed;
    public float			Acceleration;

    private void Start()
    {
	    // Speed and acceleration are scaled once here, so later changes in FixedUpdate are already
	    // in screen units.
	    MovingSpeed	*= Mng_Resolution.ScreenRate;
	    Acceleration	*= Mng_Resolution.ScreenRate;

	    Direction = new Vector3[PS_Particles.Length];


	    float Angle	= Random.Range(0f, 360f);
	    // With 4 particles the step is 90 degrees, so a start of 30 gives rotations of 30, 120,
	    // 210 and 300.
	    float AnglePerParticle = 360f / PS_Particles.Length;

	    for(int i = 0; i < Direction.Length; ++i)
        {
		    PS_Particles[i].transform.rotation = Quaternion.Euler(0f, 0f, Angle);
		    Angle += AnglePerParticle;

		    // The direction is read after the rotation is set, so each particle keeps moving along
		    // its own rotated up axis.
		    Direction[i] = PS_Particles[i].transform.up;
	    }

	    // 3초 동안 화면에 있으면 제거
	    Destroy(this.gameObject, 3f);
    }

    private void FixedUpdate()
    {
	    MovingSpeed		+= Time.deltaTime * Acceleration;

	    for(int i = 0; i < PS_Particles.Length; ++i)
        {
		    if(PS_Particles[i] != null)
            {
			    if(PS_Particles[i].transform.parent != null)
                {
				    // Only particles that still have a parent are checked, and DestroyParticles
				    // clears the parent, so each particle is handed off at most once.
				    if(Mng_Resolution.CheckOut(PS_Particles[i].transform.position.x, 1.25f))
					    DestroyParticles(PS_Particles[i].gameObject);
			    }

			    PS_Particles[i].transform.Translate(Direction[i] * Time.deltaTime * MovingSpeed, Space.World);
		    }
	    }
    }

    void DestroyParticles(GameObject GO)
    {
	    GO.transform.parent = null;
	    Destroy(GO, 1f);

	    bool Destroied = true;

	    for(int i = 0; i < PS_Particles.Length; ++i)
		    if(PS_Particles[i] != null)
            {
			    Destroied = false;
			    break;
		    }

	    if(Destroied)
        {
		    Destroy(this.gameObject);
	    }
    }
}
