#define TRACE_ON
using MiniJSON;

namespace Multiplayer {
}
