/*
 * Dynamic object rule whose key-name pattern is fixed to digits only, so keys like "12" pass while
 * "a1" or "" fail; each value is still checked with T.
 */
using System;
using System.Text.RegularExpressions;

namespace JsonRules
{
    public class StringNumberIdDynamicObjectProperty<T> : DynamicObjectProperty<T> where T : AbstractProperty, new()
    {
        private static Regex _regex = new Regex(@"^\d+\z", RegexOptions.Compiled);

        public override Regex PropertyNameRegex
        {
            get
            {
                return _regex;
            }

            // Assigning PropertyNameRegex throws, so the digit pattern cannot be replaced.
            set
            {
                throw new InvalidOperationException();
            }
        }

        public StringNumberIdDynamicObjectProperty()
        { }

        public StringNumberIdDynamicObjectProperty(String field, Boolean isMandatory = true) : base(field, isMandatory)
        { }
    }
}
