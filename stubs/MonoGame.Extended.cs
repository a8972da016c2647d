// Stand-in for MonoGame.Extended, which no registry here serves. The game's files name its
// namespace MonoGame.Extended.ViewportAdapters in a using but call nothing in it, so the empty
// namespace is all that is declared.
namespace MonoGame.Extended.ViewportAdapters
{
}
