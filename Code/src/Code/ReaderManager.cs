using System;
using System.IO;
using System.Reflection;
using TORTEZA.MailExaminerCommon;

namespace TORTEZA.ReaderManager
{
    /// <summary>
    /// Creates a reader by the name of its assembly and class.
    /// </summary>
    public class ReaderManager
    {
        #region "Methods"

        /// <summary>
        /// Loads the assembly (a bare name is looked for in the program's folder) and creates the
        /// class with its (source path, destination path, key) constructor.
        /// </summary>
        /// <param name="p_strDllName">assembly path or file name</param>
        /// <param name="p_strClassName">full name of the reader class</param>
        /// <param name="p_objArgs">the CreateParam, then the key</param>
        /// <returns>the reader, or null when it cannot be made</returns>
        public object GetReader(string p_strDllName, string p_strClassName, object[] p_objArgs)
        {
            try
            {
                // p_objArgs must hold a CreateParam and then a string. Any other shape throws here
                // and ends in null, as does a missing assembly or type or a constructor that
                // throws.
                CreateParam objCreateParam = (CreateParam)p_objArgs[0];
                Type objType = LoadType(p_strDllName, p_strClassName);
                // Only the source and destination paths of CreateParam reach the reader, so the
                // class needs a constructor taking three strings.
                return Activator.CreateInstance(objType, objCreateParam.m_strSourcePath, objCreateParam.m_strDestinationPath, (string)p_objArgs[1]);
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal static Type LoadType(string p_strDllName, string p_strClassName)
        {
            string strDllPath = p_strDllName;
            // A relative name is resolved against the application's base folder, not the working
            // directory.
            if (!Path.IsPathRooted(strDllPath))
            {
                strDllPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strDllPath);
            }
            // throwOnError true makes an unknown class name throw rather than return null, so the
            // callers' catch handles it.
            return Assembly.LoadFrom(strDllPath).GetType(p_strClassName, true);
        }

        #endregion
    }
}

namespace TORTEZA.WriterManager
{
    /// <summary>
    /// Creates a writer by the name of its assembly and class.
    /// </summary>
    public class WriterManager
    {
        /// <summary>
        /// Loads the assembly and creates the class with the arguments as they are.
        /// </summary>
        /// <returns>the writer, or null when it cannot be made</returns>
        public object GetWriter(string p_strDllName, string p_strClassName, object[] p_objArgs)
        {
            try
            {
                // The arguments must fit one constructor of the class, or null is returned.
                return Activator.CreateInstance(TORTEZA.ReaderManager.ReaderManager.LoadType(p_strDllName, p_strClassName), p_objArgs);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
