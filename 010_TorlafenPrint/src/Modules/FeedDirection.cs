/*
 * The feed direction is Forward or Reverse. Forward is 0, so it is the default value.
 */
namespace Torlafen.Print.Modules
{
    public enum FeedDirection
    {
        Forward,
        Reverse
    }
}
