/*
 * Converts an image into line art drawn in the primary color, with per-pixel transparency taken
 * from where each pixel sits between the secondary and primary colors. Paint.NET calls OnRender
 * with batches of rectangles, and Render processes each pixel on its own, reading the source
 * surface and writing the destination. Pixels that already match the primary color pass through
 * unchanged. Pixels matching the secondary color, or not fully opaque, become fully transparent.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;

using System.Drawing;



namespace ChangeAnimeLineEffect
{
	//エフェクト情報取得
	public class PluginSupportInfo
		: IPluginSupportInfo
	{

		public string Author
		{
			get
			{
				return "Example Author";
			}
		}

		public string Copyright
		{
			get
			{
				return ((AssemblyCopyrightAttribute)this.GetType().Assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0]).Copyright;
			}
		}

		public string DisplayName
		{
			get
			{
				return ((AssemblyProductAttribute)this.GetType().Assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product;
			}
		}

		public Version Version
		{
			get
			{
				return this.GetType().Assembly.GetName().Version;
			}
		}

		public Uri WebsiteUri
		{
			get
			{
				return new Uri("http://paintnet-plugins.example/");
			}
		}
	}

	//プラグインエフェクト
	[PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "ChangeAnimeLine")]
	public class ChangeAnimeLineEffectPlugin : PropertyBasedEffect
	{
		public static string StaticName
		{
			get
			{
				return "線画抽出";
			}
		}

		public static Image StaticIcon
		{
			get
			{
				return new Bitmap(typeof(ChangeAnimeLineEffectPlugin), "animeline.png");
			}
		}

		public ChangeAnimeLineEffectPlugin()
			: base(StaticName, StaticIcon, "アニメツール", EffectFlags.None)
		{

		}

		/// <summary>
		/// No properties are defined, so the effect has no settings and depends only on the palette
		/// colors.
		/// </summary>
		protected override PropertyCollection OnCreatePropertyCollection()
		{
			List<Property> props = new List<Property>();

			return new PropertyCollection(props);

		}

		protected override void OnRender(Rectangle[] rois, int startIndex, int length)
		{

			// Each call handles only the rectangles from startIndex for length entries.
			for (int i = startIndex; i < startIndex + length; ++i)
			{
				Render(DstArgs.Surface, SrcArgs.Surface, rois[i]);
			}
		}

		void Render(Surface dst, Surface src, Rectangle rect)
		{
			//カラー1
			ColorBgra color1 = EnvironmentParameters.PrimaryColor;
			//カラー2
			ColorBgra color2 = EnvironmentParameters.SecondaryColor;

			{
				ColorBgra cThis;

				//領域分ループ
				for (int y = rect.Top; y < rect.Bottom; y++)
				{
					for (int x = rect.Left; x < rect.Right; x++)
					{
						cThis = src[x, y];

						// Only RGB is compared here, so a pixel in the primary color is copied
						// unchanged whatever its alpha.
						if (cThis.R != color1.R ||
							cThis.G != color1.G ||
							cThis.B != color1.B)
						{

							// The comparison with color2 includes alpha; both branches keep the
							// pixel's RGB.
							if (cThis == color2 || cThis.A < 255)
							{
								cThis.A = 0;
							}
							else
							{

								// Example: with secondary white, primary black and pixel
								// (128,128,128), each channel gives 255 * (-127 / -255) = 127, so
								// alpha becomes 127.
								double xRed = cThis.R - color2.R;
								double xGreen = cThis.G - color2.G;
								double xBlue = cThis.B - color2.B;


								double yRed = color1.R - color2.R;
								double yGreen = color1.G - color2.G;
								double yBlue = color1.B - color2.B;

								double red = 0;
								double green = 0;
								double blue = 0;

								// A channel where the primary and secondary colors agree would
								// divide by zero, so its value stays 0.
								if (yRed != 0)
								{
									red = 255 * (xRed / yRed);
								}

								if (yGreen != 0)
								{
									green = 255 * (xGreen / yGreen);
								}

								if (yBlue != 0)
								{
									blue = 255 * (xBlue / yBlue);
								}

								// Only nonzero channel values are averaged, so a channel equal to
								// the secondary also drops out; if all three are 0, alpha stays 0.
								int aSet = 0;
								if (red != 0 && green != 0 && blue != 0)
								{
									aSet = (byte)((red + green + blue) / 3);
								}

								if (red != 0 && green != 0 && blue == 0)
								{
									aSet = (byte)((red + green) / 2);
								}

								if (red != 0 && green == 0 && blue != 0)
								{
									aSet = (byte)((red + blue) / 2);
								}

								if (red != 0 && green == 0 && blue == 0)
								{
									aSet = (byte)red;
								}

								if (red == 0 && green != 0 && blue != 0)
								{
									aSet = (byte)((green + blue) / 2);
								}

								if (red == 0 && green != 0 && blue == 0)
								{
									aSet = (byte)green;
								}

								if (red == 0 && green == 0 && blue != 0)
								{
									aSet = (byte)blue;

								}

								cThis.A = (byte)aSet;

								// The pixel keeps the computed alpha and takes the primary color's
								// RGB.
								cThis.R = color1.R;
								cThis.G = color1.G;
								cThis.B = color1.B;


							}
						}

						dst[x, y] = cThis;
					}
				}
			}
		}
	}
}
