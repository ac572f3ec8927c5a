// Stand-in for the Door library of Basic4ppc: reads and sets a control's .NET properties by name.
using System;
using System.Reflection;

namespace Door
{
	public class Object
	{
		public object Value;
		private object target;

		public Object(bool b)
		{
		}

		public void FromControl(object control)
		{
			target = control;
		}

		public void SetProperty(string name, object value)
		{
			PropertyInfo pi = target.GetType().GetProperty(name);
			if(value is string && pi.PropertyType.IsEnum)
				value = Enum.Parse(pi.PropertyType, (string)value);
			else if(value is string)
				value = Convert.ChangeType(value, pi.PropertyType, Dbasic.b4p.cul);
			pi.SetValue(target, value, null);
		}

		public object GetProperty(string name)
		{
			return target.GetType().GetProperty(name).GetValue(target, null);
		}
	}
}
