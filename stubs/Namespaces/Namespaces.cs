// Stand-in: namespaces that the scripts name only in using lines, compiled into Assembly-CSharp
// (an empty namespace is only visible inside its own compilation). SimpleJSON is a JSON script
// library that no registry serves; ProjNet.Converters.WellKnownText is gone from ProjNET 2.0; the AR
// SDK's types live in the global namespace (stubs/Vuforia), so its namespace is empty too.
namespace SimpleJSON
{
}

namespace ProjNet.Converters.WellKnownText
{
}

namespace Vuforia
{
}
