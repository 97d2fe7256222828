/*
 * Reversible character transforms for strings: SimpleEncrypt reverses the text, shifts each
 * character by 128 and puts a random filler character after each one; SimpleDecrypt skips the
 * fillers and undoes the shift; KeyEncrypt and KeyDecrypt add or subtract a repeating key instead.
 */
using System.Text;
using UnityEngine;

public static class Encrypt
{
    public static string SimpleEncrypt(string input)
    {
        string result = string.Empty;

        // Walking backwards reverses the order, and the output is twice the input length; e.g.
        // "AB" gives 194 ('B'+128), filler, 193 ('A'+128), filler.
        for (int i = input.Length - 1; i >= 0; i--)
        {
            char c = (char)(input[i] + 128);
            if (c > 255)
            {
                c = (char)(c - 255);
            }
            result += c;
            result += (char)Random.Range(0, 256);
        }

        return result;
    }

    public static string SimpleDecrypt(string input)
    {
        string result = string.Empty;

        // Starts at the second-to-last character and steps by two, so only shifted characters are
        // read and the order reverses again; for the four characters above, index 2 then index 0
        // give "AB".
        for (int i = input.Length - 2; i >= 0; i -= 2)
        {
            int c = input[i] - 128;
            if (c < 0)
            {
                c += 255;
            }
            result += (char)c;
        }

        return result;
    }

    public static string KeyEncrypt(string input, string key)
    {
        int keyIndex = 0;
        StringBuilder builder = new StringBuilder(string.Empty);

        // The key repeats cyclically because keyIndex returns to 0 after its last character; an
        // empty key throws on key[0].
        for (int i = 0; i < input.Length; i++)
        {
            char c = (char)(input[i] + key[keyIndex]);
            if (c > 255)
            {
                c = (char)(c - 255);
            }
            builder.Append(c);

            keyIndex++;
            if (keyIndex >= key.Length)
            {
                keyIndex = 0;
            }
        }

        return builder.ToString();
    }

    public static string KeyDecrypt(string input, string key)
    {
        int keyIndex = 0;
        StringBuilder builder = new StringBuilder(string.Empty);

        for (int i = 0; i < input.Length; i++)
        {
            int c = input[i] - key[keyIndex];
            if (c < 0)
            {
                c += 255;
            }
            builder.Append((char)c);

            keyIndex++;
            if (keyIndex >= key.Length)
            {
                keyIndex = 0;
            }
        }

        return builder.ToString();
    }
}
