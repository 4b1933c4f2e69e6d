/*
 * Serves a paged list of generated products and a purchase confirmation flow. Index builds pageDim
 * products with consecutive codes starting at startFrom and returns them as a view or as JSON. Its
 * LastKey is the code to pass as startFrom for the next page. Confirm receives the posted products
 * with two flags and either shows the confirmed page, redirects back to Index, or shows the
 * confirmation form again. The remaining actions render their default views or redirect to Index.
 */
using System.Web.Mvc;
using Mvc_Examples.Models;

namespace Mvc_Examples.Controllers
{
    public class ShoppingController : Controller
    {
        /// <summary>
        /// Page size read by Index; being static, it is shared by every request.
        /// </summary>
        static int pageDim = 10;

        /// <summary>
        /// Output caching is disabled so each request regenerates the list and fresh delivery
        /// dates.
        /// </summary>
        [OutputCache(NoStore = true, Duration = 0, VaryByParam = "*")]
        // GET: /Shopping/
        public ActionResult Index(int? startFrom, bool? json)
        {
            ToBuyViewModel model = new ToBuyViewModel();
            model.Products = new System.Collections.Generic.List<ProductView>();
            // Missing parameters default to the first page rendered as HTML.
            if (!startFrom.HasValue) startFrom = 1;
            if (!json.HasValue) json = false;
            var key = startFrom.Value;
            // For startFrom 11 this adds codes 11 through 20 and leaves key at 21.
            for (int j = 0; j < pageDim; j++)
            {
                // Five days ahead lies inside the two-days-to-two-months delivery window that
                // ProductView validates.
                model.Products.Add(new ProductView() { Code = key, Description = "Product" + key.ToString(), DeliveryDate = System.DateTime.Now.AddDays(5) });
                key = key + 1;
            }
            model.LastKey = key;
            // AllowGet is required because MVC refuses JSON results on GET requests otherwise.
            if (json.Value) return Json(model, JsonRequestBehavior.AllowGet);
            return View(model);
        }

        // POST: /Shopping/Confirm

        [HttpPost]
        [OutputCache(NoStore = true, Duration = 0, VaryByParam = "*")]
        public ActionResult Confirm(PurchaseConfirmationView purchase)
        {
            
            if (ModelState.IsValid)
            {
                    // PurchaseConfirmed wins when both flags are set.
                    if (purchase.PurchaseConfirmed)
                    {
                        return View("PurchaseConfirmed", purchase);
                    }
                    else if (purchase.GoToList)
                        return RedirectToAction("Index");
                    else
                    {
                        // Flags are cleared so the form is shown again with neither choice set.
                        purchase.GoToList = false;
                        purchase.PurchaseConfirmed = false;
                        return View("PurchaseConfirmation", purchase);
                    }
            }
            else
            {
                purchase.GoToList = false;
                purchase.PurchaseConfirmed = false;
                return View("PurchaseConfirmation", purchase);
            }
        }

        // GET: /Shopping/Details/5

        public ActionResult Details(int id)
        {
            return View();
        }

        // GET: /Shopping/Create

        public ActionResult Create()
        {
            return View();
        } 

        // POST: /Shopping/Create

        [HttpPost]
        public ActionResult Create(FormCollection collection)
        {
            try
            {
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }
        
        // GET: /Shopping/Edit/5
 
        public ActionResult Edit(int id)
        {
            return View();
        }

        // POST: /Shopping/Edit/5

        [HttpPost]
        public ActionResult Edit(int id, FormCollection collection)
        {
            try
            {
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }

        // GET: /Shopping/Delete/5
 
        public ActionResult Delete(int id)
        {
            return View();
        }

        // POST: /Shopping/Delete/5

        [HttpPost]
        public ActionResult Delete(int id, FormCollection collection)
        {
            try
            {
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }
    }
}
