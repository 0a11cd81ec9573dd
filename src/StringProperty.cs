/*
 * Rule for String tokens that, when Regex is set, also requires the value to match it; base.Check
 * first handles the missing and wrong-type cases.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Text.RegularExpressions;

namespace JsonRules
{
    public class StringProperty : AbstractProperty
    { 
        /// <summary>
        /// Null means only the type is checked; subclasses may fix the pattern by overriding this
        /// property.
        /// </summary>
        public virtual Regex Regex { get; set; }

        public override JTokenType Type
        {
            get
            {
                return JTokenType.String;
            }
        }

        public StringProperty()
        { }

        public StringProperty(String field, Boolean isMandatory = true) : base(field, isMandatory)
        { }

        public override void Check(JToken parentToken)
        {
            base.Check(parentToken);

            if (Regex != null)
            {
                var token = GetToken(parentToken);
                // An optional missing value already passed base.Check, so there is nothing to
                // match.
                if (token == null || token.Type == JTokenType.Null)
                {
                    return;
                }
                // For a String token, ToString returns the bare value without quotes, and the
                // pattern is applied to that text.
                var value = token.ToString();
                if (! Regex.IsMatch(value))
                {
                    throw new RuleStringRegexException(token, Regex);
                }
            }
        }
    }
}
