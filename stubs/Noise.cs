// Stand-in for the outside noise code that PerlinTrackGenerator calls (no served package offers
// it): a small smooth gradient noise of our own, in -1..1, the same for the same input.
public static class Noise
{
	static int[] permutation = new int[512];

	static Noise()
	{
		var random = new System.Random(0);
		for (int i = 0; i < 256; i++)
		{
			permutation[i] = i;
		}
		for (int i = 255; i > 0; i--)
		{
			int j = random.Next(i + 1);
			int swap = permutation[i];
			permutation[i] = permutation[j];
			permutation[j] = swap;
		}
		System.Array.Copy(permutation, 0, permutation, 256, 256);
	}

	public static float Generate(float x, float y)
	{
		int xi = (int)System.Math.Floor(x);
		int yi = (int)System.Math.Floor(y);
		float xf = x - xi;
		float yf = y - yi;
		xi &= 255;
		yi &= 255;
		float u = Fade(xf);
		float bottom = Lerp(Gradient(permutation[permutation[xi] + yi], xf, yf), Gradient(permutation[permutation[xi + 1] + yi], xf - 1, yf), u);
		float top = Lerp(Gradient(permutation[permutation[xi] + yi + 1], xf, yf - 1), Gradient(permutation[permutation[xi + 1] + yi + 1], xf - 1, yf - 1), u);
		return Lerp(bottom, top, Fade(yf));
	}

	static float Fade(float t)
	{
		return t * t * t * (t * (t * 6 - 15) + 10);
	}

	static float Lerp(float a, float b, float t)
	{
		return a + (b - a) * t;
	}

	static float Gradient(int hash, float x, float y)
	{
		return ((hash & 1) == 0 ? x : -x) + ((hash & 2) == 0 ? y : -y);
	}
}
