/*
 * Estimates the sun's zenith angle in degrees for a latitude and longitude at the current UTC
 * time, and converts a date to days since the J2000 epoch.
 */
using UnityEngine;
using System;

public class SolarZenith {

    public static float ComputeSolarZenith(float Latitude,float Longitude)
    {
        DateTime d = DateTime.UtcNow;
        int doy = d.DayOfYear;
        int t = d.Hour;
        float gamma = 2f * Mathf.PI / 365f * ((float)doy - 1f + ((float)t-12f) / 24f);
        float eqtime = 229.18f * (0.000075f + 0.001868f * Mathf.Cos(gamma) - 0.032077f * Mathf.Sin(gamma) - 0.014615f * Mathf.Cos(2f * gamma) - 0.040849f * Mathf.Sin(2f * gamma));
        float decl = 0.006918f - 0.399912f * Mathf.Cos(gamma) + 0.070257f * Mathf.Sin(gamma) - 0.006758f * Mathf.Cos(2 * gamma) + 0.000907f * Mathf.Sin(2f * gamma) - 0.002697f * Mathf.Cos(3f * gamma) + 0.00148f * Mathf.Sin(3f * gamma);
        // Time offset in minutes: the equation of time plus 4 minutes per degree of east
        // longitude.
        float tst = eqtime - 4f * -Longitude;
        float ast = ((float)t * 60f + (float)d.Minute + (float)d.Second / 60f + tst);
        // Hour angle in degrees; true solar noon (ast 720) gives 0.
        float ha = ast / 4f - 180f;
        float zenangle = 57.2957795f * Mathf.Acos(Mathf.Sin(0.01745329f*Latitude)*Mathf.Sin(decl)+ Mathf.Cos(0.01745329f * Latitude) * Mathf.Cos(decl) * Mathf.Cos(0.01745329f * ha));
        return zenangle;
    }
    public static float ConvertToJulian2000(DateTime Date)
    {
        int month = Date.Month;
        int day = Date.Day;
        int year = Date.Year ;

        // January and February count as months 13 and 14 of the previous year; for example, 1
        // January 2000 at 0h gives 2451544.5 and returns -0.5.
        if (month < 3)
        {
            month = month + 12;
            year = year - 1;
        }
        float juliandate = Date.Hour / 24f + day + (153 * month - 457) / 5 + 365 * year + year / 4 - year / 100 + year / 400 + 1721118.5f;
        return juliandate - 2451545.0f;
    }
}
