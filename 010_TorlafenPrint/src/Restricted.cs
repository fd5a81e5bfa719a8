/*
 * Wraps an object so that it can be obtained only by passing the matching authorization code to
 * Authorize, which otherwise throws RestrictedCodeException; Restrict is a shorthand that infers
 * T.
 */
namespace Torlafen.Print
{
    using System;

    public static class Restricted
    {
        public static Restricted<T> Restrict<T>(T obj) => new Restricted<T>(obj);
    }

    public class Restricted<T>
    {
        public Restricted(T obj)
        {
            this.Obj = obj;
        }

        /// <summary>
        /// The static code is held separately for each closed generic type, but every
        /// Restricted&lt;T&gt; uses the same value.
        /// </summary>
        private static Guid AuthorizationCode { get; } = new Guid("acba36cd-9cd2-4cfb-8af1-736bb8efd3f4");

        private T Obj { get; }

        public T Authorize(Guid authCode)
        {
            if (!Restricted<T>.AuthorizationCode.Equals(authCode))
                throw new RestrictedCodeException("Authorization code was invalid.");

            return this.Obj;
        }
    }

    public class RestrictedCodeException : Exception
    {
        public RestrictedCodeException(string message) : base(message)
        {
        }
    }
}
