/*
 * Drives the running shopping site over HTTP with xUnit, paging through the product list as HTML
 * and JSON and posting order forms to Confirm to check which page or redirect comes back. Every
 * test shares one static HttpClient whose base address takes its port from the PORT environment
 * variable, or 8080 when that is unset. Each order post sends two products with the same delivery
 * date, the first carrying the quantity under test and the second an empty quantity. An optional
 * flag field imitates the submit button pressed. Results are checked as substrings of the returned
 * HTML.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace Mvc_Examples.Tests
{
    /// <summary>Talks HTTP to the site that test.sh starts on 127.0.0.1:$PORT.</summary>
    public class ShoppingTests
    {
        /// <summary>
        /// Redirects are not followed, so tests can assert the 302 status and follow the Location
        /// header themselves.
        /// </summary>
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false })
        {
            BaseAddress = new Uri("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080"))
        };

        static Task<string> Get(string path) => client.GetStringAsync(path);

        /// <summary>
        /// Uses the invariant culture so the posted text is always month/day/year, whatever the
        /// test machine's culture; day 7 of month 3 starts "03/07/".
        /// </summary>
        static string Date(DateTime day) => day.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);

        static Task<HttpResponseMessage> PostOrder(string quantity, DateTime delivery, string flag)
        {
            var form = new List<KeyValuePair<string, string>>();
            // Only the first product carries the quantity under test; the second stays empty,
            // which the confirmed page shows as an empty cell.
            string[] quantities = { quantity, "" };
            for (int i = 0; i < 2; i++)
            {
                // Indexed Products[i] names let model binding fill a list; codes are 1 and 2,
                // descriptions Product1 and Product2.
                form.Add(new($"Products[{i}].Code", (i + 1).ToString()));
                form.Add(new($"Products[{i}].Description", "Product" + (i + 1)));
                form.Add(new($"Products[{i}].Quantity", quantities[i]));
                form.Add(new($"Products[{i}].DeliveryDate", Date(delivery)));
            }
            // A null flag posts neither button name, giving the plain confirmation page; otherwise
            // that field is sent as true.
            if (flag != null) form.Add(new(flag, "true"));
            return client.PostAsync("/Shopping/Confirm", new FormUrlEncodedContent(form));
        }

        /// <summary>
        /// Awaits the response and then its body, without checking the status code.
        /// </summary>
        static async Task<string> Body(Task<HttpResponseMessage> response) => await (await response).Content.ReadAsStringAsync();

        [Fact]
        public async Task ListShowsTenProductsAndTheNextPageKey()
        {
            string first = await Get("/");
            // The trailing space stops "Product1" from also matching Product10 through Product19.
            Assert.Contains("Product1 ", first);
            Assert.Contains("Product10 ", first);
            // The next-page key is one past the last code shown, 11 after codes 1 to 10.
            Assert.Contains("startFrom=11\"", first);

            string page = await Get("/Shopping?startFrom=11");
            Assert.DoesNotContain("Product10 ", page);
            Assert.Contains("Product11 ", page);
            Assert.Contains("Product20 ", page);
            Assert.DoesNotContain("Product21 ", page);
            // Index 9 is the tenth row, so form fields are numbered from 0 on each page, not from
            // the product code.
            Assert.Contains("name=\"Products[9].Quantity\"", page);
            Assert.Contains("name=\"Products[9].DeliveryDate\"", page);
            Assert.Contains("href=\"/Shopping?startFrom=21\"", page);
        }

        [Fact]
        public async Task JsonGivesThePageWithoutTheMilestones()
        {
            string json = await Get("/Shopping?startFrom=11&json=true");
            var root = JsonDocument.Parse(json).RootElement;
            // Expects codes 11 to 20 in order and LastKey 21, matching the HTML page at the same
            // startFrom.
            var codes = root.GetProperty("Products").EnumerateArray().Select(p => p.GetProperty("Code").GetInt32());
            Assert.Equal(Enumerable.Range(11, 10), codes);
            Assert.Equal(21, root.GetProperty("LastKey").GetInt32());
            Assert.DoesNotContain("MinDeliveryDate", json);
            Assert.DoesNotContain("MaxDeliveryDate", json);
        }

        [Fact]
        public async Task ValidOrderWithNoChoiceShowsTheConfirmationPage()
        {
            string page = await Body(PostOrder("2", DateTime.Today.AddDays(5), null));
            Assert.Contains("Product1 ", page);
            Assert.Contains("Product2 ", page);
            Assert.Contains("name=\"PurchaseConfirmed\"", page);
            Assert.Contains("name=\"GoToList\"", page);
            Assert.DoesNotContain("validation-summary-errors", page);
        }

        [Fact]
        public async Task ConfirmedOrderShowsThePurchaseConfirmedPage()
        {
            string page = await Body(PostOrder("2", DateTime.Today.AddDays(2), "PurchaseConfirmed"));
            Assert.Contains("Purchase confirmed", page);
            // Cells are matched with no whitespace between them.
            Assert.Contains("<td>Product1</td><td>2</td>", page);
            Assert.Contains("<td>Product2</td><td></td>", page);
        }

        [Fact]
        public async Task GoToListRedirectsToTheList()
        {
            var response = await PostOrder("2", DateTime.Today.AddDays(5), "GoToList");
            // 302 Found; the Location is fetched by hand since auto-redirect is off.
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.Contains("Product1 ", await Get(response.Headers.Location.OriginalString));
        }

        /// <summary>
        /// Rows give a quantity, delivery date and expected error substring: 5 is above the 0 to 4
        /// range, one day ahead is too early and two months plus a day too late, while the 2 and 5
        /// days used elsewhere pass.
        /// </summary>
        public static TheoryData<string, DateTime, string> InvalidOrders => new()
        {
            { "5", DateTime.Today.AddDays(5), "Quantity must be between 0 and 4" },
            { "2", DateTime.Today.AddDays(1), "DeliveryDate must be between" },
            { "2", DateTime.Today.AddMonths(2).AddDays(1), "DeliveryDate must be between" },
        };

        [Theory, MemberData(nameof(InvalidOrders))]
        public async Task InvalidOrderReturnsToTheConfirmationPageWithItsError(string quantity, DateTime delivery, string error)
        {
            // Even with PurchaseConfirmed set, a failing order returns to the confirmation form
            // instead of the confirmed page.
            string page = await Body(PostOrder(quantity, delivery, "PurchaseConfirmed"));
            Assert.Contains(error, page);
            Assert.Contains("name=\"PurchaseConfirmed\"", page);
            Assert.DoesNotContain("Purchase confirmed", page);
        }

        [Fact]
        public async Task DetailsCreateEditAndDeletePagesShowAndTheirPostsRedirectToTheList()
        {
            foreach (var (path, title) in new[] { ("/Shopping/Details/5", "Details"), ("/Shopping/Create", "Create"), ("/Shopping/Edit/5", "Edit"), ("/Shopping/Delete/5", "Delete") })
            {
                string page = await Get(path);
                Assert.Contains("<h2>" + title + "</h2>", page);
                // Details is only checked for its heading; the other pages must post back to their
                // own path.
                if (title == "Details") continue;
                Assert.Contains("action=\"" + path + "\"", page);
                // An empty form is posted, and each handler still answers with a redirect to the
                // list.
                var response = await client.PostAsync(path, new FormUrlEncodedContent(new Dictionary<string, string>()));
                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                Assert.Contains("Product1 ", await Get(response.Headers.Location.OriginalString));
            }
        }
    }
}
