/*
 * Checks an object whose keys are not known in advance. After the object itself passes the
 * presence and type check, every property name is tested against PropertyNameRegex when one is
 * set. The value under each key is then checked with one reused rule of type T, and failures for
 * all keys are gathered into one RuleChildrenException.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace JsonRules
{
    public class DynamicObjectProperty<T> : AbstractProperty where T : AbstractProperty, new()
    {
        private static Regex _plainKeyRegex = new Regex(@"^\w+\z", RegexOptions.Compiled);

        public override JTokenType Type
        {
            get
            {
                return JTokenType.Object;
            }
        }
        /// <summary>
        /// Null means any key name is accepted.
        /// </summary>
        public virtual Regex PropertyNameRegex { get; set; }

        public DynamicObjectProperty()
        { }

        public DynamicObjectProperty(String field, Boolean isMandatory = true) : base(field, isMandatory)
        { }

        public override void Check(JToken parentToken)
        {
            base.Check(parentToken);

            var objectToken = GetToken(parentToken) as JObject;
            var errors = new List<RuleException>();
            var property = new T();
            if (objectToken != null)
            {
                foreach (var prop in objectToken.Properties())
                {
                    try
                    {
                        // A rejected name skips the value check for that key.
                        if (PropertyNameRegex != null && !PropertyNameRegex.IsMatch(prop.Name))
                        {
                            throw new RulePropertyNameRegexException(prop, PropertyNameRegex);
                        }
                        // The key becomes a SelectToken path; any key but a plain word is quoted as
                        // ['key'], so that dots or brackets in it stay part of the name.
                        property.Field = _plainKeyRegex.IsMatch(prop.Name) ? prop.Name : "['" + prop.Name.Replace(@"\", @"\\").Replace("'", @"\'") + "']";
                        property.Check(objectToken);
                    }
                    catch (RuleException ex)
                    {
                        errors.Add(ex);
                    }
                }
            }
            if (errors.Count > 0)
            {
                throw new RuleChildrenException(@"Произошли ошибки во время проверки свойств элемента " + objectToken.Path, errors);
            }
        }
    }
}
