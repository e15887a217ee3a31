namespace BeldeLix.Console.Traces
{
    public interface ITrace
    {
        void Debug(string pText);

        void Warning(string pText);
    }

    /// <summary>
    /// The module's trace on the error output: warnings always, debug lines when enabled.
    /// Trace du module.
    /// </summary>
    public class CTrace : ITrace
    {
        private readonly bool _debug;

        public CTrace(bool pDebug)
        {
            _debug = pDebug;
        }

        public void Debug(string pText)
        {
            if (_debug)
            {
                System.Console.Error.WriteLine("DEBUG " + pText);
            }
        }

        public void Warning(string pText)
        {
            System.Console.Error.WriteLine("WARN  " + pText);
        }
    }
}
