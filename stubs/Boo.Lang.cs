// A plain stand-in for Boo.Lang, not that library: the scripts name its namespace and use nothing in it.
namespace Boo.Lang { }
