// Stand-in for the Act! SDK (Act.Shared.Diagnostics): Act!'s tracing as the 003 plug-in uses it -
// a trace switch per class (its category from the class's [TraceCategory], its level from the
// application's <system.diagnostics> switch of that category's name, as .NET's TraceSwitch
// reads it) and trace lines written to .NET's Trace listeners.
namespace Act.Shared.Diagnostics
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    public enum TraceCategory
    {
        General,
        Application,
        UI,
        UIControl,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class TraceCategoryAttribute : Attribute
    {
        public TraceCategoryAttribute(TraceCategory category)
        {
            Category = category;
        }

        public TraceCategory Category { get; private set; }
    }

    public partial class TraceSwitch
    {
        private readonly System.Diagnostics.TraceSwitch level;

        /// <summary>The switch of a class: the category its [TraceCategory] names (General when none).</summary>
        public TraceSwitch(Type type)
        {
            TraceCategoryAttribute attribute = (TraceCategoryAttribute)Attribute.GetCustomAttribute(type, typeof(TraceCategoryAttribute));
            Category = attribute == null ? TraceCategory.General : attribute.Category;
            level = new System.Diagnostics.TraceSwitch(Category.ToString(), type.FullName);
        }

        public TraceCategory Category { get; private set; }

        public bool TraceError { get { return level.TraceError; } }
    }

    public static partial class Trace
    {
        /// <summary>Writes the message to the trace listeners under its category and level.</summary>
        public static void WriteLine(string message, TraceCategory category, TraceLevel level)
        {
            System.Diagnostics.Trace.WriteLine(level + ": " + message, category.ToString());
        }
    }

    public enum ActTraceCategory
    {
        General,
        Application,
    }

    /// <summary>Act!'s own trace: on when the application's "ActTrace" switch is above Off.</summary>
    public static partial class ActTrace
    {
        private static readonly System.Diagnostics.TraceSwitch Switch = new System.Diagnostics.TraceSwitch("ActTrace", "Act! trace");

        /// <summary>The level of lines an administrator asked to see (errors).</summary>
        public const TraceLevel Administered = TraceLevel.Error;

        public static bool IsTracingEnabled { get { return Switch.Level != TraceLevel.Off; } }

        public static InternalTrace GetInternalTrace()
        {
            return new InternalTrace();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCurrentMethodName()
        {
            StackFrame frame = new StackFrame(1);
            System.Reflection.MethodBase method = frame.GetMethod();
            return method == null ? "" : method.DeclaringType.Name + "." + method.Name;
        }

        public static void Log(string source, string message)
        {
            System.Diagnostics.Trace.WriteLine(source + ": " + message, ActTraceCategory.Application.ToString());
        }

        public partial class InternalTrace
        {
            public void WriteLine(ActTraceCategory category, string message, TraceLevel level)
            {
                if (Switch.Level >= level)
                {
                    System.Diagnostics.Trace.WriteLine(level + ": " + message, category.ToString());
                }
            }
        }
    }
}
