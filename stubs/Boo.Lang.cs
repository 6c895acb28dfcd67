// A stand-in for Boo.Lang, the UnityScript runtime library: only Hash, the bag of named values
// that the scripts fill for iTween.
namespace Boo.Lang
{
	public class Hash : System.Collections.Hashtable
	{
	}
}
