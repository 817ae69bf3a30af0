using SocialLib;

namespace Multiplayer {
}
