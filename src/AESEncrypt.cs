/*
 * Encrypts and decrypts strings with AES in CFB mode, using Base64 for the ciphertext. The public
 * Encrypt and Decrypt methods both derive the key as the SHA-256 hash of the ASCII bytes of the
 * password constant, and both pass a fresh 16-byte IV. Because key, IV and mode match in both
 * directions, Decrypt(Encrypt(s)) returns s for ASCII text.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using System.Text;

public class AESEncrypt
{
    private const string password = "YOUR_AES_PASSWORD";

    #region Encrypt

    /// <summary>
    /// Uses only the first 32 bytes of key, which gives AES-256. A key shorter than 32 bytes makes
    /// Array.Copy throw. The SHA-256 key from Encrypt is exactly 32 bytes.
    /// </summary>
    static string EncryptString(string plainText, byte[] key, byte[] iv)
    {
        Aes aesAlg = Aes.Create();
        aesAlg.Mode = CipherMode.CFB;
        byte[] copyOfKey = new byte[32];
        Array.Copy(key, 0, copyOfKey, 0, 32);
        aesAlg.Key = copyOfKey;
        aesAlg.IV = iv;
        MemoryStream outStr = new MemoryStream();
        ICryptoTransform encryptor = aesAlg.CreateEncryptor();
        CryptoStream cryptoStream = new CryptoStream(outStr, encryptor, CryptoStreamMode.Write);
        // ASCII encoding turns any non-ASCII character into '?', so that text does not survive a
        // round trip.
        byte[] inputBuffer = Encoding.ASCII.GetBytes(plainText);
        cryptoStream.Write(inputBuffer, 0, inputBuffer.Length);
        // FlushFinalBlock writes the last transformed bytes into outStr, so it must run before
        // outStr.ToArray reads the result.
        cryptoStream.FlushFinalBlock();
        byte[] ret = outStr.ToArray();
        outStr.Close();
        cryptoStream.Close();
        return Convert.ToBase64String(ret, 0, ret.Length);
    }

    #endregion

    #region Decrypt

    /// <summary>
    /// Reverses EncryptString and must get the same key, IV and CFB mode. Otherwise it returns
    /// garbled ASCII or throws.
    /// </summary>
    static string DecryptString(string cipherText, byte[] key, byte[] iv)
    {
        Aes aesAlg = Aes.Create();
        aesAlg.Mode = CipherMode.CFB;
        byte[] copyOfKey = new byte[32];
        Array.Copy(key, 0, copyOfKey, 0, 32);
        aesAlg.Key = copyOfKey;
        aesAlg.IV = iv;
        MemoryStream outStr = new MemoryStream();
        ICryptoTransform encryptor = aesAlg.CreateDecryptor();
        CryptoStream cryptoStream = new CryptoStream(outStr, encryptor, CryptoStreamMode.Write);
        string ret = String.Empty;

        try
        {
            // FromBase64String throws FormatException on malformed text. The finally block still
            // closes both streams, and the exception then reaches the caller.
            byte[] inputBuffer = Convert.FromBase64String(cipherText);
            cryptoStream.Write(inputBuffer, 0, inputBuffer.Length);
            cryptoStream.FlushFinalBlock();
            byte[] outBuffer = outStr.ToArray();
            ret = Encoding.ASCII.GetString(outBuffer, 0, outBuffer.Length);
        }
        finally
        {
            outStr.Close();
            cryptoStream.Close();
        }
        return ret;
    }

    #endregion
    public static string Encrypt(string stringToEncrypt)
    {
        // Re-derived on every call. SHA-256 always yields the 32 bytes that EncryptString copies.
        byte[] key = SHA256.Create().ComputeHash(Encoding.ASCII.GetBytes(password));

        byte[] iv = new byte[16];
        return EncryptString(stringToEncrypt,key,iv);
    }

    public static string Decrypt(string stringToDecrypt)
    {
        byte[] key = SHA256.Create().ComputeHash(Encoding.ASCII.GetBytes(password));

        byte[] iv = new byte[16];

        return DecryptString(stringToDecrypt, key, iv);
    }
}
