/*
 * Holds one shared empty list; anything added to it reaches every caller that receives it.
 */
using System.Collections.Generic;

namespace Misc
{
    public static class ProjectUtils
    {
        public static readonly List<string> EmptyList = new List<string>(0);
    }
}
