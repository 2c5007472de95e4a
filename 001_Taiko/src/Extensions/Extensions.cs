// The namespace of the game's extension methods, which CcharaBoxGuiManager names with a using. No
// file uses a type from it, so the namespace is declared without types.
namespace Extensions
{
}
