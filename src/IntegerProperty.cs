/*
 * Rule that accepts only Integer tokens, so 42 passes but 42.0, parsed as Float, fails, as does
 * the string "42".
 */
using System;
using Newtonsoft.Json.Linq;

namespace JsonRules
{
    public class IntegerProperty : AbstractProperty
    {
        public override JTokenType Type
        {
            get
            {
                return JTokenType.Integer;
            }
        }
        public IntegerProperty()
        { }

        public IntegerProperty(String field, Boolean isMandatory = true) : base(field, isMandatory)
        { }
    }
}
