// The namespace of the game's server commands, which CtrainingLimit names with a using. No file
// uses a type from it, so the namespace is declared without types.
namespace elrinex.command
{
}
