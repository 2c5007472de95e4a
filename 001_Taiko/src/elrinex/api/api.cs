// The namespace of the game server's API calls, which CiapManager names with a using. In this
// build the calls are the one global LorvariaWebManager's, and no file uses a type from here, so
// the namespace is declared without types.
namespace elrinex.api
{
}
