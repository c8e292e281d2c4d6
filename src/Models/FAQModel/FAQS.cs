using System.Collections.Generic;

namespace ObleRix.Models.FAQModel
{
    /// <summary>
    /// A question (Name) and its answer (Val).
    /// </summary>
    public class FAQData
    {
        public string Name { get; set; }
        public string Val { get; set; }
    }

    public class FAQS
    {
        public List<FAQData> data { get; set; }
    }
}
