/// <summary>
/// 3-D gradient noise: a smooth value of about -1 to 1 that changes continuously with the point.
/// Each lattice corner has a pseudo-random gradient from a shuffled table; the value blends the
/// corners' dot products with a smooth fade.
/// </summary>
public class Perlin {
	private int[] p = new int[512];
	
	public Perlin() {
		System.Random random = new System.Random();
		int[] table = new int[256];
		for (int i = 0; i < 256; i++) table[i] = i;
		for (int i = 255; i > 0; i--) {
			int j = random.Next(i + 1);
			int swap = table[i]; table[i] = table[j]; table[j] = swap;
		}
		for (int i = 0; i < 512; i++) p[i] = table[i & 255];
	}
	
	public float Noise(float x, float y, float z) {
		int X = (int)System.Math.Floor(x) & 255, Y = (int)System.Math.Floor(y) & 255, Z = (int)System.Math.Floor(z) & 255;
		x -= (float)System.Math.Floor(x);
		y -= (float)System.Math.Floor(y);
		z -= (float)System.Math.Floor(z);
		float u = fade(x), v = fade(y), w = fade(z);
		int A = p[X] + Y, AA = p[A] + Z, AB = p[A + 1] + Z, B = p[X + 1] + Y, BA = p[B] + Z, BB = p[B + 1] + Z;
		return lerp(w, lerp(v, lerp(u, grad(p[AA], x, y, z), grad(p[BA], x - 1, y, z)),
		                       lerp(u, grad(p[AB], x, y - 1, z), grad(p[BB], x - 1, y - 1, z))),
		               lerp(v, lerp(u, grad(p[AA + 1], x, y, z - 1), grad(p[BA + 1], x - 1, y, z - 1)),
		                       lerp(u, grad(p[AB + 1], x, y - 1, z - 1), grad(p[BB + 1], x - 1, y - 1, z - 1))));
	}
	
	private static float fade(float t) {
		return t * t * t * (t * (t * 6 - 15) + 10);
	}
	
	private static float lerp(float t, float a, float b) {
		return a + t * (b - a);
	}
	
	// One of twelve edge directions of a cube, picked by the hash, dotted with the offset.
	private static float grad(int hash, float x, float y, float z) {
		int h = hash & 15;
		float u = h < 8 ? x : y;
		float v = h < 4 ? y : (h == 12 || h == 14 ? x : z);
		return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
	}
}
