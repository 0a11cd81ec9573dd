/*
 * Rule for numeric values that accepts both Float and Integer tokens, so 3 and 3.5 pass while "3"
 * fails; IntegerProperty is stricter and rejects 3.5.
 */
using System;
using Newtonsoft.Json.Linq;

namespace JsonRules
{
    public class FloatProperty : AbstractProperty
    {
        public override JTokenType Type
        {
            get
            {
                return JTokenType.Float;
            }
        }

        protected override bool IsTokenTypeValid(JToken token)
        {
            return base.IsTokenTypeValid(token) || token.Type == JTokenType.Integer;
        }
        public FloatProperty()
        { }

        public FloatProperty(String field, Boolean isMandatory = true) : base(field, isMandatory)
        { }
    }
}
