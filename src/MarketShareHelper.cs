/*
 * Pairs a company name with a float value as a serializable record, with an empty name and zero as
 * defaults.
 */
using System;
using UnityEngine;

[Serializable]
public class MarketShareHelper
{
    string _companyName;
    float _value;
    public MarketShareHelper(string companyname = "", float value = 0)
    {
        CompanyName = companyname;
        Value = value;
    }
    public string CompanyName { get { return _companyName; } set { _companyName = value; } }
    public float Value { get { return _value; } set { _value = value; } }
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
