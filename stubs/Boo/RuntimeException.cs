// Stand-in for Boo.Lang.Runtime.RuntimeException: the exception type the game throws for broken scene setups.
using System;

namespace Boo.Lang.Runtime
{
    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message)
        {
        }
    }
}
