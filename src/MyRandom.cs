/*
 * Draws random integers and floats by reading four cryptographic random bytes and reinterpreting
 * them as the number.
 */
using UnityEngine;
using System.Security.Cryptography;

public class MyRandom {

	private RandomNumberGenerator rnd;

	public MyRandom () {
		rnd = new RNGCryptoServiceProvider ();
	}

	public int Next(int max = System.Int32.MaxValue) {

		if (max==0) {
			return 0;
		}

        byte[] randomNumber = new byte[4];
        rnd.GetBytes(randomNumber);
        int r = System.Math.Abs (System.BitConverter.ToInt32(randomNumber, 0));
        // Draws above max are folded by modulo, but a draw equal to max is kept, so results run
        // from 0 to max inclusive.
        if (r > max) {
            return r % max;
        }
        return r;
	}

    public float Next(float max = System.Single.MaxValue)
    {

        if (max == 0)
        {
            return 0;
        }

        byte[] randomNumber = new byte[4];
        rnd.GetBytes(randomNumber);
		float r = System.Math.Abs (System.BitConverter.ToSingle(randomNumber, 0));
        if (r > max) 
        {
            return r % max;
        }
		// Random bits can form NaN, which fails every comparison, so it draws again.
		return float.IsNaN(r) ? Next(max) : r;
    }

}
