/*
 * Exception types reported by the rule checks. RuleException is the common base that container
 * rules catch, and each subclass builds a fixed message from the token path, index, expected type
 * or regex. RuleChildrenException groups the failures found under one container so that its
 * Message lists them all.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;

namespace JsonRules
{
    /// <summary>
    /// Container rules catch only this type; any other exception from a check, such as one thrown
    /// by GetToken, passes through them.
    /// </summary>
    public class RuleException : Exception
    {
        public RuleException()
        { }

        public RuleException(String message) : base(message)
        { }

        public RuleException(String message, Exception innerException) : base(message, innerException)
        { }
    }

    public class RuleStringRegexException : RuleException
    {
        /// <summary>
        /// token.ToString() puts the checked string value itself into the message.
        /// </summary>
        public RuleStringRegexException(JToken token, Regex r) : base(String.Format("Значение поля {0} \"{1}\" не прошло проверку на регулярное выражение \"{2}\"", token.Path, token.ToString(), r.ToString()))
        { }
    }

    public class RulePropertyNameRegexException : RuleException
    {
        public RulePropertyNameRegexException(JProperty prop, Regex r) : base(String.Format("Имя поля \"{0}\" не прошло проверку на регулярное выражение \"{1}\"", prop.Name, r.ToString()))
        { }
    }

    public class RulePropertyTypeException : RuleException
    {
        /// <summary>
        /// The location comes from token.Path and the actual type from token.Type.
        /// </summary>
        public RulePropertyTypeException(String field, JTokenType plannedType, JToken token) : base(String.Format("У поля {0} неверный тип: {1} вместо {2}", token.Path, token.Type, plannedType))
        { }
    }

    public class RuleArrayElementTypeException : RuleException
    {
        public RuleArrayElementTypeException(Int32 index, JTokenType plannedType, JToken token) : base(String.Format("У элемента [{0}] неверный тип: {1} вместо {2}", index, token.Type, plannedType))
        { }
    }

    public class RulePropertyMissingException : RuleException
    {
        /// <summary>
        /// The path is that of the parent token, since the missing property has no token of its
        /// own.
        /// </summary>
        public RulePropertyMissingException(String field, JToken token) : base(String.Format("Отсутствует обязательное свойство {0} в элементе {1}", field, token.Path))
        { }
    }

    public class RuleArrayElementMissingException : RuleException
    {
        /// <summary>
        /// The token here is the array, so the message names the missing element and the array it
        /// was expected in.
        /// </summary>
        public RuleArrayElementMissingException(Int32 index, JToken token) : base(String.Format("Отсутствует обязательный элемент [{0}] в массиве {1}", index, token.Path))
        { }
    }

    public class RuleChildrenException : RuleException
    {
        /// <summary>
        /// Enumerated again on each read of Message or ToString.
        /// </summary>
        public IEnumerable<RuleException> InnerExceptions { get; set; }

        private String _mainMessage;

        public RuleChildrenException()
        { }

        public RuleChildrenException(String message) : this()
        {
            _mainMessage = message;
        }

        public RuleChildrenException(String message, IEnumerable<RuleException> innerExceptions) : this(message)
        {
            InnerExceptions = innerExceptions;
        }

        /// <summary>
        /// Returns the main message, if any, on its own line, followed by each inner message on its
        /// own line. A nested RuleChildrenException contributes its own multi-line Message, so the
        /// whole tree flattens into one text.
        /// </summary>
        public override string Message
        {
            get
            {
                var sb = new StringBuilder();
                if (_mainMessage != null)
                {
                    sb.AppendLine(_mainMessage);
                }
                if (InnerExceptions != null)
                {
                    sb.Append(String.Join(Environment.NewLine, InnerExceptions.Select(x => x.Message)));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns the same text as Message, without the exception type name or stack trace that
        /// Exception.ToString adds.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            if (_mainMessage != null)
            {
                sb.AppendLine(_mainMessage);
            }
            if (InnerExceptions != null)
            {
                sb.Append(String.Join(Environment.NewLine, InnerExceptions.Select(x => x.Message)));
            }
            return sb.ToString();
        }
    }
}
