/*
 * A result holder with messages, a DataSet, an object of any type and a success flag, all
 * settable.
 */
using System.Collections.Generic;
using System.Data;

namespace FT.GenericBL
{
    public class GenericResponse
    {
        public List<string> Messages { get; set; }

        public DataSet ResponseDataset { get; set; }

        public object ResponseObject { get; set; }

        public bool ResponseStatus { get; set; }
    }
}
