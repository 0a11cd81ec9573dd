/*
 * Rule for tokens typed as Guid, such as a JValue built from a Guid; a GUID written in JSON text
 * is a String.
 */
using System;
using Newtonsoft.Json.Linq;

namespace JsonRules
{
    public class GuidProperty : AbstractProperty
    {
        public override JTokenType Type
        {
            get
            {
                return JTokenType.Guid;
            }
        }

        public GuidProperty()
        { }

        public GuidProperty(String field, Boolean isMandatory = true) : base(field, isMandatory)
        { }
    }
}
