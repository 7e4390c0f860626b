// Stand-in for com.ms.vjsharp.lang.StringImpl of the Visual J# runtime (vjslib): strings and
// byte arrays, one byte per character, so every byte value 0 to 255 comes back as it went in.
namespace com.ms.vjsharp.lang
{
	public class StringImpl
	{
		public static sbyte[] getBytes(string s)
		{
			sbyte[] b = new sbyte[s.Length];
			for (int i = 0; i < b.Length; i++)
				b[i] = (sbyte)s[i];
			return b;
		}

		public static string createString(sbyte[] b, int offset, int length)
		{
			char[] c = new char[length];
			for (int i = 0; i < length; i++)
				c[i] = (char)(byte)b[offset + i];
			return new string(c);
		}
	}
}
