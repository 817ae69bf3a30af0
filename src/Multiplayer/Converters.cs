#define TRACE_ON
using UnityEngine;
using MiniJSON;

namespace Multiplayer {
}
