/*
 * Wraps one hopper description string; Parse rejects text longer than 14 characters, while the
 * constructor accepts any length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Torlafen.Print.Modules.Autoloader;

public record HopperDescription
{
	public HopperDescription(string value)
	{
		Value = value;
	}

	public static HopperDescription Parse(string value)
	{
		if (value.Length > 14)
			throw new ArgumentException("Hopper description cannot exceed 14 characters");
		return new HopperDescription(value);
	}

	public string Value { get; }
}
