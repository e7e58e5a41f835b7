// Stand-in for the AutoMate framework: the base classes of a plug-in, its actions and activities, and the exceptions they declare.
using System.Text;

namespace AutoMate.Core.Interfaces
{
    /// <summary>What the host hands a binder when it loads or saves a step.</summary>
    public interface IContext
    {
        /// <summary>The passphrase of the step's action, which encrypts its passwords.</summary>
        string CryptPassphrase { get; }
    }
}

namespace AutoMate.Plugins
{
    public abstract class PluginInfo
    {
        public abstract string Group { get; }
    }
}

namespace AutoMate.Core.ActivityFramework
{
    public abstract class ActionInfo
    {
        public virtual string CryptPassphrase => null;

        public virtual void DeclareExceptions(IList<AutoMateException> exceptions) { }

        protected virtual Type[] GetActivityOrder() => Type.EmptyTypes;

        /// <summary>The activities in the order that the designer lists them.</summary>
        public Type[] ActivityOrder => GetActivityOrder();
    }

    public abstract class ActivityInfo
    {
        public abstract void DescribeStep(DescribeStepArgs args);
    }

    public class DescribeStepArgs(StringBuilder builder, GenericBinder binder)
    {
        public StringBuilder Builder { get; } = builder;
        public GenericBinder Binder { get; } = binder;
    }

    public class AutoMateException(string message) : Exception(message);

    public class ActivityException(Enum errorCode, string message) : AutoMateException(message)
    {
        public Enum ErrorCode { get; } = errorCode;
    }

    public class ActionNotSupportedException() : AutoMateException("The action is not supported.");

    public class MissingRequiredParameterException() : AutoMateException("A required parameter is missing.");

    public class VariableNotFoundException() : AutoMateException("The variable does not exist.");

    public class VariableUpdateException() : AutoMateException("The variable could not be updated.");
}
