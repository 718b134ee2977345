/*
 * Runs the plugin through the stub host on one-pixel surfaces. It checks the rendered pixel, and
 * the names and support info that a host would list.
 */
using System;
using System.Drawing;
using System.Reflection;
using PaintDotNet;
using PaintDotNet.Effects;
using Xunit;

namespace ChangeAnimeLineEffect.Tests
{
	public class ChangeAnimeLineEffectPluginTests
	{
		static ColorBgra Bgra(byte r, byte g, byte b, byte a = 255)
		{
			return new ColorBgra { R = r, G = g, B = b, A = a };
		}

		static ColorBgra Render(ColorBgra primary, ColorBgra pixel)
		{
			Surface src = new Surface(1, 1), dst = new Surface(1, 1);
			src[0, 0] = pixel;
			var effect = new ChangeAnimeLineEffectPlugin { EnvironmentParameters = new EffectEnvironmentParameters { PrimaryColor = primary, SecondaryColor = Bgra(255, 255, 255) } };
			// The first rectangle is empty, and start index 1 with length 1 selects only the
			// second one, so the pixel changes only if the effect renders the rectangles from
			// startIndex.
			effect.Render(dst, src, new[] { Rectangle.Empty, new Rectangle(0, 0, 1, 1) }, 1, 1);
			return dst[0, 0];
		}

		[Fact]
		public void RenderGivesPrimaryWithAlphaOfNearness()
		{
			ColorBgra black = Bgra(0, 0, 0);
			Assert.Equal(black, Render(black, black));
			// An opaque mid-gray pixel is expected to give alpha 127 and an opaque white one alpha
			// 0, so alpha falls as the pixel moves away from the primary color.
			Assert.Equal(Bgra(0, 0, 0, 127), Render(black, Bgra(128, 128, 128)));
			Assert.Equal(0, Render(black, Bgra(255, 255, 255)).A);
			Assert.Equal(0, Render(black, Bgra(128, 128, 128, 200)).A);
			// With a red primary, the pixel (255, 128, 128) gives the same alpha 127 as gray on
			// black, so nearness is measured against the primary color, and the output takes that
			// color.
			Assert.Equal(Bgra(255, 0, 0, 127), Render(Bgra(255, 0, 0), Bgra(255, 128, 128)));
		}

		[Fact]
		public void HostListsPluginAndItsSupportInfo()
		{
			var effect = new ChangeAnimeLineEffectPlugin();
			Assert.Equal("線画抽出", effect.Name);
			Assert.Equal("アニメツール", effect.SubMenuName);
			Assert.NotNull(effect.Image);
			Assert.Empty(effect.CreatePropertyCollection());
			var info = (IPluginSupportInfo)Activator.CreateInstance(typeof(ChangeAnimeLineEffectPlugin).GetCustomAttribute<PluginSupportInfoAttribute>().Type);
			// All the support-info fields are joined into one string, so a change to any one of
			// them fails this assertion.
			Assert.Equal("ChangeAnimeLine 1.0.0.0 Example Author, Copyright © Example Author, http://paintnet-plugins.example/",
				$"{info.DisplayName} {info.Version} {info.Author}, {info.Copyright}, {info.WebsiteUri}");
		}
	}
}
