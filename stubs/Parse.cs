// Stand-in for the Parse SDK's user (a sign-in service): CurrentUser is null until the player signs
// a user in. MiniJSON is only named in a using: its namespace holds one unused placeholder type.
namespace Parse {
	public class ParseUser {
		public static ParseUser CurrentUser;
		public string ObjectId, SessionToken;
	}
}
namespace MiniJSON { static class Unused { } }
