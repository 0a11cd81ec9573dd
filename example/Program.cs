/*
 * Checks a JSON order file, named by the first command-line argument, against a rule tree built in
 * Main, with OrderItem supplying the rule for each element of items. The whole check is one Check
 * call on the root rule: a RuleException prints its message and exits with 1, otherwise OK is
 * printed and the exit code is 0.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using JsonRules;
using Newtonsoft.Json.Linq;

namespace JsonRules.Example
{
    /// <summary>
    /// One line of an order; ArrayProperty creates it for every element.
    /// </summary>
    public class OrderItem : ObjectProperty
    {
        public OrderItem()
        {
            // Makes a null element of items a reported failure.
            IsMandatory = true;
            // The sku pattern takes three capital letters, a hyphen and four digits, so ABC-1234
            // passes and abc-1234 does not.
            Children = new AbstractProperty[]
            {
                new StringProperty("sku") { Regex = new Regex(@"^[A-Z]{3}-\d{4}$") },
                new IntegerProperty("quantity"),
                new FloatProperty("price")
            };
        }
    }

    public static class Program
    {
        public static Int32 Main(String[] args)
        {
            // An empty name makes the rule apply to the parsed root token itself.
            var order = new ObjectProperty("")
            {
                Children = new AbstractProperty[]
                {
                    new StringGuidProperty("id"),
                    new DateProperty("created"),
                    new BooleanProperty("paid"),
                    new ObjectProperty("customer")
                    {
                        Children = new AbstractProperty[] { new StringProperty("name"), new StringProperty("email", false) }
                    },
                    new ArrayProperty<OrderItem>("items"),
                    // Discounts keyed by the numeric id of a coupon.
                    new StringNumberIdDynamicObjectProperty<FloatProperty>("discounts")
                }
            };
            try
            {
                order.Check(JToken.Parse(File.ReadAllText(args[0])));
            }
            catch (RuleException ex)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }
            Console.WriteLine("OK");
            return 0;
        }
    }
}
