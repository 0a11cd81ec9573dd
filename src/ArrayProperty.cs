/*
 * Checks that a value is a JSON array, then runs one element rule of type T against every item.
 * All element failures are gathered into a single RuleChildrenException instead of stopping at the
 * first.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace JsonRules
{
    public class ArrayProperty<T> : AbstractProperty where T : AbstractProperty, new()
    {
        public override JTokenType Type
        {
            get
            {
                return JTokenType.Array;
            }
        }

        public ArrayProperty()
        { }

        public ArrayProperty(String field, Boolean isMandatory = true) : base(field, isMandatory)
        { }

        public override void Check(JToken parentToken)
        {
            base.Check(parentToken);

            var arrayToken = GetToken(parentToken) as JArray;
            if (arrayToken != null)
            {
                // One parameterless T is reused with Index set per item, so with the parameterless
                // constructors shown a null item passes and nested settings such as Children stay
                // unset.
                var childrenProperty = new T();
                var errors = new List<RuleException>();
                for (int i = 0; i < arrayToken.Count; i++)
                {
                    childrenProperty.Index = i;
                    try
                    {
                        childrenProperty.Check(arrayToken);
                    }
                    catch (RuleException ex)
                    {
                        errors.Add(ex);
                    }
                }
                if(errors.Count > 0)
                {
                    throw new RuleChildrenException(null, errors);
                }
            }
        }
    }
}
