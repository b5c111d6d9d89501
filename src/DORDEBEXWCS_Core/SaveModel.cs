/*
 * Shapes for the generic CRUD routes. SaveModel carries field-value maps, PageDataOptions defaults
 * to page 1 with 30 rows, and PageGridData holds the total row count plus one page of rows.
 */
namespace DORDEBEXWCS_Core
{
    public class SaveModel
    {
        public Dictionary<string, object> MainData { get; set; }
        public List<Dictionary<string, object>> DetailData { get; set; }
        public List<object> DelKeys { get; set; }
        public object Extra { get; set; }
    }

    public class PageDataOptions
    {
        public int Page { get; set; } = 1;
        public int Rows { get; set; } = 30;
    }

    public class PageGridData<T>
    {
        public int Total { get; set; }
        public List<T> Rows { get; set; }
    }
}
