/*
 * Defines an assembly-level attribute, hidden from COM, that keeps a string, an integer and a
 * boolean from its constructor and returns each through a read-only property.
 */
using System;
namespace System.Runtime.InteropServices
{
    [AttributeUsage(AttributeTargets.Assembly)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class DotfuscatorAttribute : Attribute
    {
        string stringValue;
        bool boolValue;
        int intValue;

        /// <summary>
        /// The arguments come in string, int, bool order, and each letter matches its property: a
        /// is A, c is C, b is B.
        /// </summary>
        public DotfuscatorAttribute(string a, int c, bool b) {
            this.stringValue = a;
            this.intValue = c;
            this.boolValue = b;
        }
        public bool B {
            get {
                return this.boolValue;
            }
        }
        public int C {
            get {
                return this.intValue;
            }
        }
        public string A {
            get {
                return this.stringValue;
            }
        }
    }
}
