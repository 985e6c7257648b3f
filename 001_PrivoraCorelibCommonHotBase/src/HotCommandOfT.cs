/*
 * Generic form of HotCommand over Prism's DelegateCommand<T>: the command parameter of type T goes
 * to the execute and can-execute delegates, which the constructors forward unchanged.
 */
using System;
using Prism.Commands;

namespace Privora.Corelib.Common.HotBase
{
    public class HotCommand<T> : DelegateCommand<T>
    {
        #region Constructors

        public HotCommand(Action<T> executeMethod)
            : base(executeMethod)
        { }

        public HotCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
            : base(executeMethod, canExecuteMethod)
        { }

        #endregion
    }
}
