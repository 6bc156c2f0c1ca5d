using System;

namespace Autodesk.Aec
{
    class AssemblyInformation
    {
        /// <summary>
        /// Const values are copied into callers at compile time; rebuild them after changing.
        /// </summary>
        public const string Version = "5.7.68.0";
        public const string Copyright = "(C) Copyright Autodesk, Inc. 1998-2008. All rights reserved.";
    }
}
