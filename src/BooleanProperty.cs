/*
 * Rule that accepts only values whose token type is Boolean; JSON true and false pass, while
 * strings such as "true" fail.
 */
using System;
using Newtonsoft.Json.Linq;

namespace JsonRules
{
    public class BooleanProperty : AbstractProperty
    {
        public override JTokenType Type
        {
            get
            {
                return JTokenType.Boolean;
            }
        }
        public BooleanProperty()
        { }

        public BooleanProperty(String field, Boolean isMandatory = true) : base(field, isMandatory)
        { }
    }
}
