/*
 * Animates a jittering bolt of particles from this object to target. setParticleSize must be
 * called first: it emits zigs particles once and caches them, and until then, or while target is
 * null, Update does nothing. Each frame places particle i at fraction i/zigs along a cubic Bezier
 * curve or a straight line. It adds Perlin noise that grows along the bolt, then writes the array
 * back to the emitter.
 */
using UnityEngine;

public class LightningBolt : MonoBehaviour
{
	private static Vector3 Bezier3(Vector3 s, Vector3 st, Vector3 et, Vector3 e, float t)
	{
		// Horner form of the cubic Bezier from s to e with control points st and et. At t=0 it
		// gives s, and at t=1 the terms cancel to e.
		return (((-s + 3 * (st - et) + e) * t + (3 * (s + et) - 6 * st)) * t + 3 * (st - s)) * t + s;
	}

	public Transform target;
	public int zigs = 100;
	public float speed = 1f;
	public float scale = 1f;
	public bool BezierInterpolation = true;
    
	private Perlin noise = new Perlin();
	private float oneOverZigs;
    
	private Particle[] particles;
    
	public void setParticleSize(float size)
	{
		// Only the first call takes effect, so the size and particle count are fixed once the
		// particles are cached.
		if (this.particles != null) return;
        
		this.particleEmitter.emit = false;
		this.particleEmitter.minSize = size;
		this.particleEmitter.maxSize = size;
		this.particleEmitter.Emit(this.zigs);
		this.particles = this.particleEmitter.particles;
	}
    
	private void Start()
	{
		// Particle i sits at t = i/zigs, so with 100 zigs the last particle is at t=0.99, just
		// short of the target.
		this.oneOverZigs = 1f / zigs;
	}
    
	private void Update()
	{
		if (this.target == null || this.particles == null)
		{
			return;
		}
        
		// Three different rates make the x, y and z noise channels drift independently of each
		// other.
		float timex = Time.time * speed * 0.1365143f;
		float timey = Time.time * speed * 1.21688f;
		float timez = Time.time * speed * 2.5564f;
        
		// First control point is halfway toward the target in z, at this object's x and y.
		Vector3 center = transform.position + new Vector3(0, 0, (target.position.z - this.transform.position.z)/2);
        
		// this shifting bulge generates some interesting effects that weren't planned but are welcome
		Vector3 endMod = this.target.position + new Vector3( (this.target.position.x - this.transform.position.x) * 1.5f, 0, -5); 
        
		for (int i = 0; i < this.particles.Length; i++)
		{
			Vector3 position;
			if (this.BezierInterpolation)
			{
				position = Bezier3(this.transform.position, center, endMod, this.target.position, this.oneOverZigs * i);
			}
			else
			{
				position = Vector3.Lerp(this.transform.position, this.target.position, this.oneOverZigs * i);
			}
            
			Vector3 offset = new Vector3(this.noise.Noise(timex + position.x, timex + position.y, timex + position.z),
			                             this.noise.Noise(timey + position.x, timey + position.y, timey + position.z),
			                             this.noise.Noise(timez + position.x, timez + position.y, timez + position.z));
            
			// The noise weight rises linearly with i, so particle 0 stays fixed at the source and
			// the far end shakes most.
			position += (offset * this.scale * (i * this.oneOverZigs));
            
			this.particles[i].position = position;
		}
        
		// The particles only move once the modified array is assigned back to the emitter.
		this.particleEmitter.particles = this.particles;
	}
}
