// Stand-in: namespaces that the scripts name only in using lines. SimpleJSON (a JSON script
// library, not served by any registry) and ProjNet.Converters.WellKnownText (gone from ProjNET 2.0)
// are declared empty here so those using lines compile.
namespace SimpleJSON
{
}

namespace ProjNet.Converters.WellKnownText
{
}
