// Replacement of the Aquaivy framework's CSVSerializeUtil, written from this project's calls.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CsvHelper;

namespace Aquaivy.Core.Serialize
{
    public static class CSVSerializeUtil
    {
        /// <summary>
        /// The rows after the header line, each into a T by header name; enums by name.
        /// </summary>
        public static List<T> CSVDeserialize<T>(string csv)
        {
            using (var reader = new StringReader(csv.TrimStart('\uFEFF')))
            using (var csvReader = new CsvReader(reader, CultureInfo.InvariantCulture))
            {
                return csvReader.GetRecords<T>().ToList();
            }
        }
    }
}
