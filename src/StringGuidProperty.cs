/*
 * String rule whose regex is fixed to a GUID layout of hex groups 8-4-4-4-12, matched without
 * regard to case.
 */
using System;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;

namespace JsonRules
{
    public class StringGuidProperty : StringProperty
    {
        private static Regex _regex = new Regex(@"\b[A-F0-9]{8}(?:-[A-F0-9]{4}){3}-[A-F0-9]{12}\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public override Regex Regex
        {
            get
            {
                return _regex;
            }

            // Assigning Regex, even in an object initializer, throws, so the pattern cannot be
            // replaced.
            set
            {
                throw new InvalidOperationException();
            }
        }

        public StringGuidProperty()
        { }

        public StringGuidProperty(String field, Boolean isMandatory = true) : base(field, isMandatory)
        { }
    }
}
