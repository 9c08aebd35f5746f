/*
 * Three attributes treat the text given to them as a resource key and replace it with the matching
 * string from SR, skipping any customizer.
 */
namespace Infragistics.Shared
{
	using System;
	using System.ComponentModel;
	using System.Globalization;

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string category) : base(category)
		{
		}

		/// <summary>
		/// CategoryAttribute calls this with the key when the category is read; SR returns an empty
		/// string for a key it cannot find.
		/// </summary>
		protected override string GetLocalizedString(string value)
		{
			return SR.GetUncustomizedString((CultureInfo)null, value);
		}
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private bool loaded = false;

		public LocalizedDescriptionAttribute(string description) : base(description)
		{
		}

		public override string Description
		{
			get
			{
				// The flag is set before the lookup and DescriptionValue is overwritten, so the
				// key is resolved only once and base.Description returns the resolved text from
				// then on.
				if (!this.loaded)
				{
					this.loaded = true;
					this.DescriptionValue = SR.GetUncustomizedString((CultureInfo)null, base.Description);
				}

				return base.Description;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	internal sealed class LocalizedUltraPropertyPageAttribute : UltraPropertyPageAttribute
	{
		public LocalizedUltraPropertyPageAttribute(string tabCaption, Type ultraPropControlType) : base(tabCaption, ultraPropControlType)
		{
		}

		public LocalizedUltraPropertyPageAttribute(string tabCaption, string ultraPropControlType) : base(tabCaption, ultraPropControlType)
		{
		}

		public override string TabCaption
		{
			get
			{
				// Unlike the description, the caption is looked up again on every read.
				return SR.GetUncustomizedString((CultureInfo)null, base.TabCaption);
			}
		}
	}
}
