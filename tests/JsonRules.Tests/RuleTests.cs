/*
 * Unit tests pinning both what the rule classes accept and the exact text of their failure
 * messages on tokens from Newtonsoft JSON. The small subclasses at the top serve as ArrayProperty
 * element types, configured in constructors because the array rule receives a type rather than an
 * instance. Each test calls Check on a parsed token and either expects no exception or asserts the
 * exception type and its message.
 */
using System;
using System.Text.RegularExpressions;
using JsonRules;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JsonRules.Tests
{
    /// <summary>
    /// Element rule for objects that must hold an integer n, giving ArrayChecksEveryElement both a
    /// type failure and a missing-property failure.
    /// </summary>
    public class Item : ObjectProperty
    {
        public Item()
        {
            Children = new AbstractProperty[] { new IntegerProperty("n") };
        }
    }

    public class IntArr : ArrayProperty<IntegerProperty>
    { }

    public class MandatoryInt : IntegerProperty
    {
        public MandatoryInt()
        {
            // Makes a null array element a failure, which MissingElementNamesItsArray expects to
            // be reported by index and array name.
            IsMandatory = true;
        }
    }

    public class RuleTests
    {
        private static String Lines(params String[] lines)
        {
            // Joins with Environment.NewLine so expected multi-line reports match the exception
            // text line for line.
            return String.Join(Environment.NewLine, lines);
        }

        // What the library offers, one test each.

        [Fact]
        public void TypedFieldsAcceptTheirTypes()
        {
            // By default JToken.Parse turns the ISO date string of d into a Date token, which is
            // what DateProperty receives here.
            var token = JToken.Parse("{\"s\":\"a\",\"i\":1,\"f\":2.5,\"b\":true,\"d\":\"2017-01-02T03:04:05\",\"o\":{\"n\":2}}");
            // JSON text cannot yield a Guid token, so g gets a Guid value directly for
            // GuidProperty.
            token["g"] = Guid.NewGuid();
            // The name o.n reaches into the nested object o, unlike dynamic object keys, which are
            // taken literally.
            var rule = new ObjectProperty
            {
                Children = new AbstractProperty[]
                {
                    new StringProperty("s"), new IntegerProperty("i"), new FloatProperty("f"), new BooleanProperty("b"),
                    new DateProperty("d"), new GuidProperty("g"), new IntegerProperty("o.n")
                }
            };
            rule.Check(token);
            // An empty name checks the token itself, here a bare number.
            new IntegerProperty("").Check(JToken.Parse("5"));
        }

        [Fact]
        public void StringPatternsMatch()
        {
            var token = JToken.Parse("{\"code\":\"12\",\"id\":\"E9FC9642-7728-4a4c-a8aa-6e15ab4a3922\"}");
            new StringProperty("code") { Regex = new Regex(@"^\d+$") }.Check(token);
            new StringGuidProperty("id").Check(token);
        }

        [Fact]
        public void ObjectCollectsEveryChildFailureAtAnyDepth()
        {
            var rule = new ObjectProperty("a")
            {
                Children = new AbstractProperty[]
                {
                    new ObjectProperty("b") { Children = new AbstractProperty[] { new IntegerProperty("c") } },
                    new StringProperty("d")
                }
            };
            // Failures from the nested object b and from the sibling d land in one exception, in
            // Children order, each with its full dotted path from a.
            var ex = Assert.Throws<RuleChildrenException>(() => rule.Check(JToken.Parse("{\"a\":{\"b\":{\"c\":true},\"d\":1}}")));
            Assert.Equal(Lines("У поля a.b.c неверный тип: Boolean вместо Integer", "У поля a.d неверный тип: Integer вместо String"), ex.Message);
        }

        [Fact]
        public void ArrayChecksEveryElement()
        {
            var rule = new ArrayProperty<Item>("items");
            // The second element fails on type and the third on the missing n; paths carry the
            // element index, as in items[1].n.
            var ex = Assert.Throws<RuleChildrenException>(() => rule.Check(JToken.Parse("{\"items\":[{\"n\":1},{\"n\":\"x\"},{}]}")));
            Assert.Equal(Lines("У поля items[1].n неверный тип: String вместо Integer", "Отсутствует обязательное свойство n в элементе items[2]"), ex.Message);
        }

        [Fact]
        public void ArraysOfArraysAndArraysAsTheTokenItselfAreChecked()
        {
            // The failing value sits at m[1][1], yet the expected message names only a bare index,
            // the same text as for the unnamed top-level array below.
            var ex = Assert.Throws<RuleChildrenException>(() => new ArrayProperty<IntArr>("m").Check(JToken.Parse("{\"m\":[[1,2],[3,\"x\"]]}")));
            Assert.Equal("У элемента [1] неверный тип: String вместо Integer", ex.Message);
            ex = Assert.Throws<RuleChildrenException>(() => new ArrayProperty<IntegerProperty>().Check(JToken.Parse("[1,\"x\"]")));
            Assert.Equal("У элемента [1] неверный тип: String вместо Integer", ex.Message);
        }

        [Fact]
        public void MissingElementNamesItsArray()
        {
            // A null element counts as missing and is reported by index together with the array
            // name.
            var ex = Assert.Throws<RuleChildrenException>(() => new ArrayProperty<MandatoryInt>("a").Check(JToken.Parse("{\"a\":[1,null]}")));
            Assert.Equal("Отсутствует обязательный элемент [1] в массиве a", ex.Message);
        }

        [Fact]
        public void DynamicObjectChecksEveryKeyAndValue()
        {
            var rule = new DynamicObjectProperty<IntegerProperty>("m") { PropertyNameRegex = new Regex("^[a-z]+$") };
            var ex = Assert.Throws<RuleChildrenException>(() => rule.Check(JToken.Parse("{\"m\":{\"ok\":1,\"bad\":\"x\"}}")));
            // Dynamic object reports start with a header line naming the object, then one line per
            // failing value.
            Assert.Equal(Lines("Произошли ошибки во время проверки свойств элемента m",
                "У поля m.bad неверный тип: String вместо Integer"), ex.Message);
            // Keys with dots or brackets are names, not paths.
            ex = Assert.Throws<RuleChildrenException>(() => new DynamicObjectProperty<IntegerProperty>("m").Check(JToken.Parse("{\"m\":{\"a.b\":\"x\",\"c]\":1}}")));
            // A key containing a dot is shown quoted in brackets; c] holds a valid integer and
            // adds no line.
            Assert.Equal(Lines("Произошли ошибки во время проверки свойств элемента m",
                "У поля m['a.b'] неверный тип: String вместо Integer"), ex.Message);
        }

        [Fact]
        public void ReportListsTheTreeLineByLine()
        {
            var rule = new ObjectProperty
            {
                Children = new AbstractProperty[] { new StringNumberIdDynamicObjectProperty<BooleanProperty>("ids"), new FloatProperty("x") }
            };
            var ex = Assert.Throws<RuleChildrenException>(() => rule.Check(JToken.Parse("{\"ids\":{\"1\":true,\"2\":0}}")));
            // The second map value is an integer, not a boolean, and x is missing at the unnamed
            // root, so its line ends with an empty element name.
            var expected = Lines("Произошли ошибки во время проверки свойств элемента ids",
                "У поля ids.2 неверный тип: Integer вместо Boolean",
                "Отсутствует обязательное свойство x в элементе ");
            Assert.Equal(expected, ex.Message);
            // ToString must equal Message, so the report carries no type name or stack trace.
            Assert.Equal(expected, ex.ToString());
        }

        // The rules and error paths that those rest on.

        [Fact]
        public void MandatoryFieldsFailWhenMissingOrNullAndOptionalOnesPass()
        {
            // An absent key and an explicit null both count as missing.
            foreach (var json in new[] { "{}", "{\"a\":null}" })
            {
                var token = JToken.Parse(json);
                var ex = Assert.Throws<RulePropertyMissingException>(() => new StringProperty("a").Check(token));
                Assert.Equal("Отсутствует обязательное свойство a в элементе ", ex.Message);
                // With false as the second argument the property is optional, and a missing value
                // passes without the pattern being applied.
                new StringProperty("a", false) { Regex = new Regex("^x$") }.Check(token);
            }
        }

        [Fact]
        public void FloatTakesIntegersAndIntegerRefusesFloats()
        {
            new FloatProperty("v").Check(JToken.Parse("{\"v\":3}"));
            // An integer token satisfies FloatProperty, but the reverse fails, with the message
            // naming the token type Float.
            var ex = Assert.Throws<RulePropertyTypeException>(() => new IntegerProperty("v").Check(JToken.Parse("{\"v\":1.5}")));
            Assert.Equal("У поля v неверный тип: Float вместо Integer", ex.Message);
        }

        [Fact]
        public void PatternsThatFailAreReported()
        {
            var token = JToken.Parse("{\"code\":\"12a\",\"id\":\"not-a-guid\"}");
            var ex = Assert.Throws<RuleStringRegexException>(() => new StringProperty("code") { Regex = new Regex(@"^\d+$") }.Check(token));
            // The message quotes both the value and the pattern, which the C# literal spells as
            // ^\d+$.
            Assert.Equal("Значение поля code \"12a\" не прошло проверку на регулярное выражение \"^\\d+$\"", ex.Message);
            Assert.Throws<RuleStringRegexException>(() => new StringGuidProperty("id").Check(token));
        }

        [Fact]
        public void RefusedKeyHasItsValueLeftUnchecked()
        {
            var rule = new StringNumberIdDynamicObjectProperty<IntegerProperty>();
            var ex = Assert.Throws<RuleChildrenException>(() => rule.Check(JToken.Parse("{\"4a\":\"x\"}")));
            // Only the key 4a is reported, so the non-integer value x behind it is never checked.
            // \z anchors at the very end, so a key with a trailing newline cannot pass as it could
            // with $.
            Assert.Equal(Lines("Произошли ошибки во время проверки свойств элемента ",
                "Имя поля \"4a\" не прошло проверку на регулярное выражение \"^\\d+\\z\""), ex.Message);
        }

        [Fact]
        public void FixedPatternsCannotBeSet()
        {
            // Both classes have a fixed pattern, and assigning another one throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new StringGuidProperty { Regex = new Regex(".") });
            Assert.Throws<InvalidOperationException>(() => new StringNumberIdDynamicObjectProperty<IntegerProperty> { PropertyNameRegex = new Regex(".") });
        }

        [Fact]
        public void ObjectOfWrongTypeSkipsItsChildren()
        {
            var rule = new ObjectProperty("o") { Children = new AbstractProperty[] { new IntegerProperty("x") } };
            // The type failure of o is thrown as its own exception rather than wrapped, and x is
            // not checked inside the array; Assert.Throws demands this exact type.
            var ex = Assert.Throws<RulePropertyTypeException>(() => rule.Check(JToken.Parse("{\"o\":[1]}")));
            Assert.Equal("У поля o неверный тип: Array вместо Object", ex.Message);
        }
    }
}
