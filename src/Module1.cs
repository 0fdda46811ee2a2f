/*
 * Returns a copy of a string with every character XOR-ed with an integer key, but only to callers
 * in the same assembly.
 */
using System.Reflection;
using System.Text;

internal class Module1
{
	public static string SERT(string text, int key)
	{
		if (Assembly.GetExecutingAssembly().FullName != Assembly.GetCallingAssembly().FullName)
		{
			return null;
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int index = 0; index < text.Length; index++)
		{
			char c = text[index];
			// c ^ key is an int, and the char cast keeps only its low 16 bits, so higher bits of
			// the key have no effect.
			stringBuilder.Append((char)(c ^ key));
		}
		return stringBuilder.ToString();
	}
}
