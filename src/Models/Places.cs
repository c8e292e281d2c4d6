using System.Collections.Generic;

namespace ObleRix.Models
{
    public class CountriesData
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class Countries
    {
        public List<CountriesData> data { get; set; }
    }

    public class CitieData
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class Cities
    {
        public List<CitieData> data { get; set; }
    }

    public class AreaData
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class Areas
    {
        public List<AreaData> data { get; set; }
    }

    /// <summary>
    /// A kind of place to search for; Religion null means places of any religion.
    /// </summary>
    public class TypeRE
    {
        public string Name { get; set; }
        public bool? Religion { get; set; }
        public int Value { get; set; }
    }

    public class TypeService
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class TypeServices
    {
        public List<TypeService> data { get; set; }
    }

    /// <summary>
    /// A place found by a search; Gps is "latitude,longitude".
    /// </summary>
    public class Location
    {
        public string Name { get; set; }
        public string Gps { get; set; }
    }

    public class AllLocations
    {
        public List<Location> data { get; set; }
    }

    /// <summary>
    /// An address found by a nearby search; GPS is "latitude,longitude".
    /// </summary>
    public class Address
    {
        public string Address1 { get; set; }
        public string GPS { get; set; }
    }
}
