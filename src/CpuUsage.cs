/*
 * Samples total processor load through the "Processor / % Processor Time / _Total" performance
 * counter and returns it as text.
 */
using System.Diagnostics;

namespace ShutdowNer
{
    class CpuUsage
    {
        private PerformanceCounter _cpuCounter;

        internal CpuUsage()
        {
        }

        /// <summary>
        /// Must run before GetCPUUsage; otherwise the null counter throws and the result is "n/a".
        /// </summary>
        internal void InitialisierePerformanceCounter()
        {
            _cpuCounter = new PerformanceCounter();

            _cpuCounter.CategoryName = "Processor";
            _cpuCounter.CounterName = "% Processor Time";
            _cpuCounter.InstanceName = "_Total";
        }

        internal string GetCPUUsage()
        {
            try
            {
                // A new counter's first NextValue is 0; later calls report the load since the
                // previous call.
                float usage = _cpuCounter.NextValue();

                return usage.ToString("F3");
            }
            catch
            {
                return "n/a";
            }
        }
    }
}
