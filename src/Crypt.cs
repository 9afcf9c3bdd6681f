/*
 * Encrypts and decrypts data with Rijndael under a password, with byte-array overloads and string
 * overloads that add UTF-8 and Base64 on top. Both directions build the cipher the same way: a
 * 16-byte key from PasswordDeriveBytes with no salt and a fixed IV of 16 zero bytes. The same
 * password and input therefore always give the same output, and decryption only reverses data made
 * with that exact setup.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

public class Crypt
{

   public static byte[] Encrypt(byte[] data, string password)
   {
      SymmetricAlgorithm rijndael = Rijndael.Create();
      PasswordDeriveBytes passwordBytes = new PasswordDeriveBytes(password, null);
      // 128 / 8 gives 16 bytes, so the key is 128 bits; InternalDecrypt must derive it
      // identically.
      rijndael.Key = passwordBytes.GetBytes(128 / 8);
      rijndael.IV = new byte[128 / 8];
      ICryptoTransform transform = rijndael.CreateEncryptor();
      MemoryStream output = new MemoryStream();
      CryptoStream encryptor = new CryptoStream(output, transform, CryptoStreamMode.Write);
      encryptor.Write(data, 0, data.Length);
      // Writes the last padded block; without it the output would be missing its final block and
      // could not be decrypted.
      encryptor.FlushFinalBlock();
      return output.ToArray();
   }

   public static string Encrypt(string data, string password)
   {
      // Base64 turns the cipher bytes into text that can be stored as a string.
      return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(data), password));
   }

   public static byte[] Decrypt(byte[] data, string password)
   {
      BinaryReader input = new BinaryReader(InternalDecrypt(data, password));
      // The plain bytes are never longer than the encrypted ones, and ReadBytes stops at the end.
      return input.ReadBytes(data.Length);
   }

   public static string Decrypt(string data, string password)
   {
      // Reverses the string Encrypt: Base64 decode, decrypt, then read the plain bytes back as
      // text.
      CryptoStream input = InternalDecrypt(Convert.FromBase64String(data), password);
      StreamReader reader = new StreamReader(input);
      return reader.ReadToEnd();
   }

   /// <summary>
   /// Returns a read-mode stream, so decryption happens only as the caller reads from it.
   /// </summary>
   private static CryptoStream InternalDecrypt(byte[] data, string password)
   {
      SymmetricAlgorithm rijndael = Rijndael.Create();
      PasswordDeriveBytes passwordBytes = new PasswordDeriveBytes(password, null);
      rijndael.Key = passwordBytes.GetBytes(128 / 8);
      rijndael.IV = new byte[128 / 8];
      ICryptoTransform transform = rijndael.CreateDecryptor();
      MemoryStream memoryStream = new MemoryStream(data);
      return new CryptoStream(memoryStream, transform, CryptoStreamMode.Read);
   }
}
