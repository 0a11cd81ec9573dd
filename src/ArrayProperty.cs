using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace JsonRules
{
    /// <summary>
    /// Validates the array itself, then every element with one shared T instance whose Index is
    /// moved along the array.
    /// </summary>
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

            // This looks the array up again with SelectToken(Field) and not GetToken, so it takes
            // the Field path even when Index is set.
            var arrayToken = parentToken.SelectToken(Field) as JArray;
            if (arrayToken != null)
            {
                var childrenProperty = new T();
                var errors = new List<RuleException>();
                // All elements are checked and every failure is kept, so one bad element does not
                // hide the others.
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
