// Stand-in for the Fyber SDK's namespace, which CharacterSellectController names in a using;
// nothing of it is called.
namespace Fyber
{
}
