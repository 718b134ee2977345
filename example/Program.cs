// Example host: does Paint.NET's part.
using System;
using System.Drawing;
using System.Reflection;
using PaintDotNet;
using PaintDotNet.Effects;

namespace ChangeAnimeLineEffect.Example
{
	class Program
	{
		static ColorBgra ToBgra(Color c)
		{
			return new ColorBgra { B = c.B, G = c.G, R = c.R, A = c.A };
		}

		static void Main(string[] args)
		{
			var effect = new ChangeAnimeLineEffectPlugin();
			// GetCustomAttribute gives null when the effect type lacks the attribute, and this
			// line then throws; the type the attribute names needs a public parameterless
			// constructor for Activator.CreateInstance.
			var info = (IPluginSupportInfo)Activator.CreateInstance(effect.GetType().GetCustomAttribute<PluginSupportInfoAttribute>().Type);
			Console.WriteLine($"{effect.SubMenuName} > {effect.Name}, {effect.CreatePropertyCollection().Count} settings; {info.DisplayName} {info.Version} by {info.Author}, {info.Copyright}, {info.WebsiteUri}");
			var input = new Bitmap(args[0]);
			int w = input.Width, h = input.Height;
			Surface src = new Surface(w, h), dst = new Surface(w, h);
			// One index walks the pixels in row order: in a 3-wide image, i = 7 gives x = 1 and y
			// = 2.
			for (int i = 0; i < w * h; i++)
			{
				src[i % w, i / w] = ToBgra(input.GetPixel(i % w, i / w));
			}
			// The effect reads these colors, so they must be set before Render; the optional third
			// and fourth arguments are HTML color strings, with black and white as defaults.
			effect.EnvironmentParameters = new EffectEnvironmentParameters
			{
				PrimaryColor = ToBgra(args.Length > 2 ? ColorTranslator.FromHtml(args[2]) : Color.Black),
				SecondaryColor = ToBgra(args.Length > 3 ? ColorTranslator.FromHtml(args[3]) : Color.White)
			};
			// A single rectangle covering the whole image, with start index 0 and length 1,
			// renders it in one call.
			effect.Render(dst, src, new[] { new Rectangle(0, 0, w, h) }, 0, 1);
			var output = new Bitmap(w, h);
			for (int i = 0; i < w * h; i++)
			{
				ColorBgra p = dst[i % w, i / w];
				// Color.FromArgb takes alpha first, so the channels are given in a different order
				// from the fields of the struct.
				output.SetPixel(i % w, i / w, Color.FromArgb(p.A, p.R, p.G, p.B));
			}
			output.Save(args[1]);
		}
	}
}
