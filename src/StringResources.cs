/*
 * Returns strings by integer id from an embedded resource stream, caching each one. The first miss
 * opens the reader and reads a header giving either one shared key or how per-record keys are
 * sized; each later miss seeks to the id XOR a constant, reads the record's key, length and bytes,
 * runs them through StreamCipher, optionally masks them with the assembly's public key token, and
 * interns the result. After 784 entries the reader is closed and lookups use the cache alone,
 * without locking.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

internal static class StringResources
{
  private static BinaryReader reader;
  private static byte[] sharedKey;
  private static short keyLength;
  private static bool idsOnly;
  private static byte[] publicKeyToken;
  private static bool allLoaded;
  private static readonly Dictionary<int, string> cache = new Dictionary<int, string>(784);

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static string GetString(int id)
  {
    string s;
    if (allLoaded)
    {
      // After everything is loaded an unknown id returns null.
      cache.TryGetValue(id, out s);
      return s;
    }
    // The cache is also the lock, so only one thread moves the shared reader at a time.
    lock (cache)
    {
      string string1;
      if (cache.TryGetValue(id, out string1))
        return string1;
      if (reader == null)
      {
        Assembly executingAssembly = Assembly.GetExecutingAssembly();
        idsOnly = false;
        reader = new BinaryReader(executingAssembly.GetManifestResourceStream("\u2000\u2006\u2004\u200A\u200B\u200B\u2004\u2009\u2000\u2003\u200A\u2003\u2008\u2000"));
        short int16 = (short) ((int) reader.ReadInt16() ^ 17894);
        if ((int) int16 == 0)
        {
          keyLength = (short) ((int) reader.ReadInt16() ^ 1326);
        }
        else
        {
          sharedKey = reader.ReadBytes((int) int16);
        }
        AssemblyName name = executingAssembly.GetName();
        publicKeyToken = name.GetPublicKeyToken();
        if (publicKeyToken != null && publicKeyToken.Length == 0)
          publicKeyToken = (byte[]) null;
      }
      int offset = id ^ -1142234908;
      reader.BaseStream.Position = (long) offset;
      byte[] key;
      if (sharedKey != null)
      {
        key = sharedKey;
      }
      else
      {
        // keyLength -1 means each record stores its own key length first; a length of 0 gives a
        // null key.
        short length = keyLength != (short) -1 ? keyLength : (short) ((int) reader.ReadInt16() ^ 27974 ^ offset);
        if ((int) length == 0)
          key = (byte[]) null;
        else
          key = reader.ReadBytes((int) length);
      }
      int count = reader.ReadInt32() ^ offset ^ 1646994200;
      // The high bit marks one byte per character; it is cleared to leave the byte count.
      bool isSingleByte = (count & int.MinValue) != 0;
      if (isSingleByte)
        count &= int.MaxValue;
      byte[] data = StreamCipher.Transform(key, reader.ReadBytes(count));
      if ((publicKeyToken != null) != idsOnly)
      {
        for (int index = 0; index < count; ++index)
        {
          byte tokenByte = publicKeyToken[index & 7];
          // Rotates the token byte left by 3; token bytes repeat every 8 data bytes.
          byte mask = (byte) ((int) tokenByte << 3 | (int) tokenByte >> 5);
          data[index] ^= mask;
        }
      }
      string string2;
      if (isSingleByte && !idsOnly)
      {
        char[] chArray = new char[count];
        for (int index = 0; index < count; ++index)
          chArray[index] = (char) data[index];
        string2 = new string(chArray);
      }
      else
        string2 = System.Text.Encoding.Unicode.GetString(data, 0, data.Length);
      if (idsOnly)
        string2 = (id + count ^ 936568).ToString("X");
      string string3 = string.Intern(string2);
      cache.Add(id, string3);
      if (cache.Count == 784)
      {
        reader.Close();
        reader = (BinaryReader) null;
        publicKeyToken = (byte[]) null;
        sharedKey = (byte[]) null;
        allLoaded = true;
      }
      return string3;
    }
  }
}
