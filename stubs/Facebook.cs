// Stand-in for the Facebook SDK for Unity: Main_menu imports Facebook.Unity and calls nothing in it.
namespace Facebook.Unity
{
}
