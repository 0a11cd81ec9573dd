/*
 * Rule that accepts only tokens of type Date, so a date kept as a plain JSON string is String and
 * fails.
 */
using System;
using Newtonsoft.Json.Linq;

namespace JsonRules
{
    public class DateProperty : AbstractProperty
    {
        public override JTokenType Type
        {
            get
            {
                return JTokenType.Date;
            }
        }
        public DateProperty()
        { }

        public DateProperty(String field, Boolean isMandatory = true) : base(field, isMandatory)
        { }
    }
}
