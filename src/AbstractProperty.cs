/*
 * Base rule for one JSON value: a subclass fixes the expected JTokenType, and Check finds the
 * value under a parent token. A value that is absent or JSON null is reported missing if the rule
 * is mandatory; otherwise a value of the wrong type is reported as a type mismatch. The value is
 * found either by Field, used as a SelectToken path, or by Index when the rule stands for an array
 * element. The container subclasses set Index or Field on one reused child rule before each Check
 * call.
 */
using System;
using Newtonsoft.Json.Linq;

namespace JsonRules
{
    public abstract class AbstractProperty
    {
        public Boolean IsMandatory { get; set; }
        public abstract JTokenType Type { get; }
        public String Field { get; set; }

        /// <summary>
        /// Set only when the rule checks an array element; while it has a value, Check and GetToken
        /// ignore Field.
        /// </summary>
        internal Nullable<Int32> Index { get; set; }

        /// <summary>
        /// Leaves IsMandatory false and Field null, so rules built without arguments are optional.
        /// </summary>
        internal AbstractProperty()
        { }

        public AbstractProperty(String field, Boolean isMandatory = true)
        {
            Field = field;
            IsMandatory = isMandatory;
        }

        protected void CheckByIndex(JToken parentToken)
        {
            if (parentToken.Type != JTokenType.Array)
            {
                throw new RuleException(String.Format("Элемент {0} не является массивом", parentToken.Path));
            }
            var token = GetToken(parentToken);
            if (token == null || token.Type == JTokenType.Null)
            {
                if (IsMandatory)
                {
                    // Check calls this only when Index has a value, so Index.Value does not throw
                    // here.
                    throw new RuleArrayElementMissingException(Index.Value, parentToken);
                }
                return;
            }
            if (!IsTokenTypeValid(token))
            {
                throw new RuleArrayElementTypeException(Index.Value, Type, token);
            }
        }

        protected JToken GetToken(JToken parentToken)
        {
            if (Index.HasValue)
            {
                var arrayToken = parentToken as JArray;
                if (arrayToken != null) return arrayToken[Index.Value];

                throw new ArgumentException("Что-то очень странное творится во внутреннем коде - создано AbstractPropertyRule с прописанным индексом, но оно содержится не в массиве");
            }
            // With no Field, the rule applies to the parent token itself.
            if (String.IsNullOrEmpty(Field))
            {
                return parentToken;
            }
            return parentToken.SelectToken(Field);
        }

        protected virtual Boolean IsTokenTypeValid(JToken token)
        {
            return token.Type == Type;
        }

        protected void CheckByField(JToken parentToken)
        {
            var token = GetToken(parentToken);

            if (token == null || token.Type == JTokenType.Null)
            {
                if (IsMandatory)
                {
                    throw new RulePropertyMissingException(Field , parentToken);
                }
                return;
            }

            if(!IsTokenTypeValid(token))
            {
                throw new RulePropertyTypeException(Field, Type, token);
            }
        }

        public virtual void Check(JToken parentToken)
        {
            if (Index.HasValue)
            {
                CheckByIndex(parentToken);
            }
            else
            {
                CheckByField(parentToken);
            }
        }
    }
}
