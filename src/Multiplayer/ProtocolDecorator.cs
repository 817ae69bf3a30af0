using SocialLib;
using SocialLib.MiniJSON;

namespace Multiplayer {
}
