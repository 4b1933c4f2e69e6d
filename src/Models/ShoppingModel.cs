/*
 * View models for the shopping pages. ToBuyViewModel carries one page of products plus the code
 * that starts the next page. PurchaseConfirmationView carries posted products with the two flags
 * that Confirm branches on. ProductView holds one product with validation: Quantity is optional
 * but limited to 0 through 4, and DeliveryDate is bounded by two read-only properties computed
 * from today's date.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using MVCControlsToolkit.DataAnnotations;
using System;
using System.Web.Script.Serialization;
namespace Mvc_Examples.Models
{
    public class PurchaseConfirmationView
    {
        List<ProductView> products;
        bool purchaseConfirmed;
        bool goToList;
        public List<ProductView>  Products
        {
            get
            {
                return products;
            }
            set
            {
                this.products = value;
            }
        }
        public bool PurchaseConfirmed
        {
            get
            {
                return purchaseConfirmed;
            }
            set
            {
                this.purchaseConfirmed = value;
            }
        }
        public bool GoToList
        {
            get
            {
                 return goToList;
            }
            set
            {
                this.goToList = value;
            }
        }
    }
    public class ToBuyViewModel
    {
        List<ProductView> products;
        /// <summary>
        /// Code following the last product on the page, used as the next startFrom.
        /// </summary>
        int lastKey;
        public List<ProductView>  Products
        {
            get
            {
                return products;
            }
            set
            {
                this.products = value;
            }
        }
        public int LastKey
        {
            get
            {
                 return lastKey;
            }
            set
            {
                lastKey = value;
            }
            
        }
    }
    public class ProductView
    {
        int code;
        string description;
        int? quantity;
        DateTime deliveryDate;
        public int Code
        {
            get
            {
                return code;
            }
            set
            {
                this.code=value;
            }
        }
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                this.description=value;
            }
        }
        /// <summary>
        /// Range is inclusive, and a null Quantity passes it, so the field may be left empty.
        /// </summary>
        [DisplayAttribute(Name = "Quantity", Prompt = "Insert Quantity")]
        [RangeAttribute(0, 4)]

        public int? Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                this.quantity = value;
            }
        }

        /// <summary>
        /// The bounds are given by name as the two computed properties below rather than as fixed
        /// dates.
        /// </summary>
        [DateRange(DynamicMinimum = "MinDeliveryDate", DynamicMaximum = "MaxDeliveryDate")]
        public DateTime DeliveryDate { 
            get {
                return deliveryDate; 
                }
            set {
                this.deliveryDate = value;
            } 
        }
        
        /// <summary>
        /// Recomputed on each read as two months after today; ScriptIgnore keeps it out of the JSON
        /// that JavaScriptSerializer produces for Index.
        /// </summary>
        [MileStone]
        [ScriptIgnore]
        public DateTime MaxDeliveryDate { get { return DateTime.Today.AddMonths(2); } }

        /// <summary>
        /// Two days after today, so a date generated five days ahead passes.
        /// </summary>
        [ScriptIgnore]
        [MileStone]
        public DateTime MinDeliveryDate { get { return DateTime.Today.AddDays(2); } }
    }

}
