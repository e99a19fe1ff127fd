/*
 * Wraps one static log4net logger shared by every instance. Errors go out at Error level with a
 * "Class : Method" message, and the details of the machine and the product go out at Info level.
 */
using System;

namespace Logger
{
    /// <summary>
    /// Writes the program's errors and details to its log file, through log4net.
    /// </summary>
    public class ExceptionLogger
    {
        private static readonly log4net.ILog m_objLog = log4net.LogManager.GetLogger(typeof(ExceptionLogger));

        public void LogError(string p_strClassName, string p_strMethodName, Exception p_objException)
        {
            m_objLog.Error(p_strClassName + " : " + p_strMethodName, p_objException);
        }

        public void LogError(string p_strClassName, string p_strMethodName, string p_strMessage)
        {
            m_objLog.Error(p_strClassName + " : " + p_strMethodName + " : " + p_strMessage);
        }

        public void LogMachineDetails()
        {
            m_objLog.Info("Machine : " + Environment.MachineName);
            // The " (64 bit)" or " (32 bit)" suffix comes from whether the operating system is
            // 64-bit, not the running process.
            m_objLog.Info("OS : " + Environment.OSVersion + (Environment.Is64BitOperatingSystem ? " (64 bit)" : " (32 bit)"));
            m_objLog.Info("Runtime : " + Environment.Version);
        }

        public void LogProductDetails(string p_strDetails)
        {
            m_objLog.Info(p_strDetails);
        }
    }
}
