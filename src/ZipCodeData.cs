/*
 * A plain data holder with one integer ID and fifteen string properties and no logic, so
 * coordinates and codes stay as text and any parsing or checks fall to callers.
 */
using System;

public class ZipCodeData
{
    public int ZipCodeID { get; set; }
    public string ZipCode { get; set; }
    public string StateCode { get; set; }
    public string StateName { get; set; }
    public string CityName { get; set; }
    public string CountyName { get; set; }
    public string Latitude { get; set; }
    public string Longitude { get; set; }
    public string AreaCode { get; set; }
    public string StateFIPS { get; set; }
    public string CountyFIPS { get; set; }
    public string PlaceFIPS { get; set; }
    public string MSACode { get; set; }
    public string TimeZone { get; set; }
    public string DST { get; set; }
    public string ZIPType { get; set; }
}
