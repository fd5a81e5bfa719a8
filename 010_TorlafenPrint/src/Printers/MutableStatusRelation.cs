using System;

namespace Torlafen.Print.Printers
{
    /// <summary>
    /// Describes a relationship between a Class/Domain representing a printer status (IE. Cmyk, BlackOverlay), 
    /// and the mutator command that can be used on a printer status mutable interface, the mutable inferface can then
    /// be used to Get and Set said statuses.
    /// </summary>
    /// <typeparam name="TDomain"> The domain represented is the printers status feature (IE. Cmyk, BlackOverlay).</typeparam>
    /// <typeparam name="TStatusOutput"> The output status contains all the bytes returned in its status command.</typeparam>
    /// <typeparam name="TCommand"> The Command the mutator uses to report status.</typeparam>
    public class MutableStatusRelation<TDomain, TStatusOutput, TCommand>
    {

        /// <param name="statusValue"> Given a status returned from a printer, return an instance of the given domain which represents the status feature.</param>
        /// <param name="getMutatorCommand"> Given an instance of the given domain, provide the mutator command that can be used to set this status.</param>
        public MutableStatusRelation(Func<TStatusOutput, TDomain> statusValue, Func<TDomain, TCommand> getMutatorCommand)
        {
            StatusValue = statusValue;
            GetMutatorCommand = getMutatorCommand;
        }

        private Func<TDomain, TCommand> GetMutatorCommand { get; }

        private Func<TStatusOutput, TDomain> StatusValue { get; }

        /// <summary>
        /// Given an instance of the given domain, provide the mutator command that can be used to set this status.
        /// </summary>
        public TCommand GetCommand(TDomain value) => GetMutatorCommand(value);

        /// <summary>
        /// Given a status returned from a printer, return an instance of the given domain which represents the status feature.
        /// </summary>
        public TDomain GetValue(TStatusOutput status) => StatusValue(status);
    }
}
