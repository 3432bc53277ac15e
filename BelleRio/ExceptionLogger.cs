/*
 * Stores an exception, and DoLog writes its ToString text to the console.
 */
using System;

namespace BelleRio
{
    public class ExceptionLogger
    {
        private Exception _ex;

        public ExceptionLogger(Exception ex)
        {
            _ex = ex;
        }

        public void DoLog()
        {
            Console.WriteLine(_ex.ToString());
        }
    }
}
