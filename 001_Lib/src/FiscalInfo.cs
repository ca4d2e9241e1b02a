/*
 * Plain data holders. FiscalInfo carries counts and lists of Plus and Section records, each with a
 * number, name, integer price, tax percent and type; Plus adds barcode, unit and vatID.
 */
using System.Collections.Generic;

namespace Lib
{
    public class FiscalInfo
    {
        public int businessMode { get; set; }
        public int pluCount { get; set; }
        public List<Plus> plus { get; set; }
        /// <summary>
        /// Typed as object, so any value shape is accepted.
        /// </summary>
        public object receiptLimit { get; set; }
        public int sectionCount { get; set; }
        public List<Section> sections { get; set; }
    }
    public class Plus
    {
        public string barcode { get; set; }
        public string name { get; set; }
        public int pluNo { get; set; }
        public int price { get; set; }
        public int sectionNo { get; set; }
        public int taxPercent { get; set; }
        public int type { get; set; }
        public string unit { get; set; }
        public int vatID { get; set; }
    }
    public class Section
    {
        public int limit { get; set; }
        public string name { get; set; }
        public int price { get; set; }
        public int sectionNo { get; set; }
        public int taxPercent { get; set; }
        public int type { get; set; }
    }
}
