using Torlafen.Common.Logging;
using Optional;

namespace Torlafen.Print
{
    /// <summary>
    ///     Provides a tracer that prefixes every message with the name of its scope.
    /// </summary>
    public class NameScopeTracer : Tracer, ITrace
    {
        #region Constructors

        public NameScopeTracer(string name)
        {
            Name = name;
        }

        #endregion

        public string Name { get; }

        protected override string GetMessageString(IMessage message)
        {
            return "[" + Name + "] " + base.GetMessageString(message);
        }

    }
}
