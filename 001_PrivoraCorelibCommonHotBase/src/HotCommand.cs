/*
 * Thin subclass of Prism's DelegateCommand; both constructors only forward the execute delegate
 * and the optional can-execute delegate to the base class.
 */
using System;
using Prism.Commands;

namespace Privora.Corelib.Common.HotBase
{
    public class HotCommand : DelegateCommand
    {
        #region Constructors

        public HotCommand(Action executeMethod)
            : base(executeMethod)
        { }

        public HotCommand(Action executeMethod, Func<bool> canExecuteMethod)
            : base(executeMethod, canExecuteMethod)
        { }

        #endregion
    }
}
