using System;
using System.Collections.Generic;

namespace ObleRix.Models
{
    public class FormsModel
    {
        public List<DataNaay> dataNaay { get; set; }
        public List<DataMusharca> dataMusharca { get; set; }
        public List<DataShaker> dataShaker { get; set; }
    }

    /// <summary>
    /// An obituary form; the shared event and thanks forms have the same members.
    /// </summary>
    public class DataNaay
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
    }

    public class DataMusharca : DataNaay
    {
    }

    public class DataShaker : DataNaay
    {
    }

    /// <summary>
    /// A field of a form: Name is its caption, ControlDate the value typed in.
    /// </summary>
    public class FormData
    {
        public int Id { get; set; }
        public int FormId { get; set; }
        public int BranchId { get; set; }
        public int OfficeId { get; set; }
        public int GroupId { get; set; }
        public int ControlTypeId { get; set; }
        public string Name { get; set; }
        public string ControlDate { get; set; }
    }

    /// <summary>
    /// A filled field as the server stores it; FormLayoutId is the field's Id.
    /// </summary>
    public class FormDataModelForCreat
    {
        public int BranchId { get; set; }
        public int OfficeId { get; set; }
        public int GroupId { get; set; }
        public string ControlDate { get; set; }
        public int ControlId { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int EditedBy { get; set; }
        public DateTime EditingDate { get; set; }
        public int FormId { get; set; }
        public int FormLayoutId { get; set; }
    }

    public class DataForView
    {
        public string Text { get; set; }
    }

    public class PreViewData
    {
        public DataForView PreViewTemplate { get; set; }
    }

    public class CreatDataReselt
    {
    }
}
