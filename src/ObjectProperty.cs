/*
 * Checks that a value is a JSON object, then runs each rule in Children against that object, so
 * rules nest to describe a whole document tree.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace JsonRules
{
    public class ObjectProperty : AbstractProperty
    {
        public override JTokenType Type
        {
            get
            {
                return JTokenType.Object;
            }
        }

        public IEnumerable<AbstractProperty> Children { get; set; }

        public ObjectProperty()
        { }

        public ObjectProperty(String field, Boolean isMandatory = true) : base(field, isMandatory)
        { }

        public override void Check(JToken parentToken)
        {
            // Presence and type errors of the object itself are thrown here, before any child
            // runs.
            base.Check(parentToken);
            var token = GetToken(parentToken);
            var errors = new List<RuleException>();
            // Children are skipped when an optional object is missing or null; all child failures,
            // including nested RuleChildrenException ones, are gathered and thrown together.
            if (token != null && token.Type != JTokenType.Null && Children != null)
            {
                foreach (var rule in Children)
                {
                    try
                    {
                        rule.Check(token);
                    }
                    catch (RuleException e)
                    {
                        errors.Add(e);
                    }
                }
            }
            if (errors.Count > 0)
            {
                throw new RuleChildrenException(null, errors);
            }
        }
    }
}
