namespace IxneNex
{
	public static class DPIUtils
	{
		/// <summary>
		/// The skin the window's controls are designed with.
		/// </summary>
		public const string SkinName = "Blue_buttons";

		/// <summary>
		/// A value of 0 means the DPI has not been measured yet.
		/// </summary>
		static float dpi = 0;

		public static float DPI
		{
			get
			{
				// Measures the DPI once through a temporary form's Graphics and caches it after
				// that.
				if (dpi == 0)
				{
					var form = new System.Windows.Forms.Form();
					var g = form.CreateGraphics();
					dpi = g.DpiX;
					if (g != null) g.Dispose();
					g = null;
					form.Dispose();
					form = null;
				}
				return dpi;
			}
		}

		/// <summary>
		/// Adjusts the specified base size for the DPI of the device.
		/// For example, 11pts will be returned as 12 if the device is running at 120dpi.
		/// </summary>
		public static int GetSizeFromDpiInt(int baseSize)
		{
			// Scales from the 96 DPI baseline. For example, 11 at 120 DPI gives 13.75, which
			// ToInt32 rounds to 14.
			float value = baseSize * (DPI / 96);
			return System.Convert.ToInt32(value);
		}
	}
}
