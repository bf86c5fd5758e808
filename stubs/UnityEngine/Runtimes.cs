// Stand-in for the runtimes of Unity's old script language, which the converted scripts call: Boo.Lang's
// RuntimeServices and UnityScript.Lang (Boo.Lang is not served by the package registry).
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static readonly Type[] widths = { typeof(int), typeof(long), typeof(float), typeof(double) };

		public static string op_Addition(string lhs, string rhs) => lhs + rhs;

		/// <summary>Sets a field or property, converting the value to its type.</summary>
		public static void SetProperty(object target, string name, object value)
		{
			var type = target.GetType();
			if (type.GetField(name) is { } field)
				field.SetValue(target, Convert.ChangeType(value, field.FieldType));
			else
			{
				var property = type.GetProperty(name);
				property.SetValue(target, Convert.ChangeType(value, property.PropertyType));
			}
		}

		/// <summary>op_Addition, op_Subtraction or op_Modulus on boxed numbers, keeping the wider type.</summary>
		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			double a = Convert.ToDouble(lhs), b = Convert.ToDouble(rhs);
			double result = operatorName switch
			{
				"op_Addition" => a + b,
				"op_Subtraction" => a - b,
				"op_Modulus" => a % b,
				_ => throw new NotSupportedException(operatorName),
			};
			var type = Array.IndexOf(widths, lhs.GetType()) >= Array.IndexOf(widths, rhs.GetType()) ? lhs.GetType() : rhs.GetType();
			return Convert.ChangeType(result, type);
		}

		public static int UnboxInt32(object value) => (int)Convert.ToDouble(value);
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static object GetProperty(object target, string name)
		{
			var type = target.GetType();
			return type.GetField(name) is { } field ? field.GetValue(target) : type.GetProperty(name).GetValue(target);
		}
	}

	public static class UnityBuiltins
	{
		public static float parseFloat(string value) =>
			float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN;
	}
}
