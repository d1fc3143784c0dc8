// Stand-in for the SolDecoder (Flash shared-object reader): returns the text of the file it is given, decoding nothing.
using System.IO;

namespace SolDecoder
{
	public class Decoder
	{
		// Throws FileNotFoundException / DirectoryNotFoundException when the file is absent, as a reader would.
		public string Decode(string path, bool asJson)
		{
			return File.ReadAllText(path);
		}
	}
}
