// Stand-in for Paint.NET's plugin API: only what the effect and its host use.
using System;
using System.Collections.Generic;
using System.Drawing;
using PaintDotNet.PropertySystem;

namespace PaintDotNet
{
	public interface IPluginSupportInfo
	{
		string Author { get; }
		string Copyright { get; }
		string DisplayName { get; }
		Version Version { get; }
		Uri WebsiteUri { get; }
	}

	public class PluginSupportInfoAttribute : Attribute
	{
		public PluginSupportInfoAttribute(Type type)
		{
			Type = type;
		}

		public Type Type { get; }
		public string DisplayName { get; set; }
	}

#pragma warning disable 660, 661
	public struct ColorBgra
	{
		public byte B, G, R, A;

		public static bool operator ==(ColorBgra a, ColorBgra b)
		{
			return a.Equals(b);
		}

		public static bool operator !=(ColorBgra a, ColorBgra b)
		{
			return !a.Equals(b);
		}
	}

	public class Surface
	{
		private readonly ColorBgra[,] pixels;

		public Surface(int width, int height)
		{
			pixels = new ColorBgra[width, height];
		}

		public ColorBgra this[int x, int y]
		{
			get
			{
				return pixels[x, y];
			}
			set
			{
				pixels[x, y] = value;
			}
		}
	}
}

namespace PaintDotNet.Effects
{
	public enum EffectFlags
	{
		None
	}

	public class RenderArgs
	{
		public RenderArgs(Surface surface)
		{
			Surface = surface;
		}

		public Surface Surface { get; }
	}

	public class EffectEnvironmentParameters
	{
		public ColorBgra PrimaryColor { get; set; }
		public ColorBgra SecondaryColor { get; set; }
	}

	public abstract class PropertyBasedEffect
	{
		/// <summary>
		/// The flags argument is dropped in this stub, while Paint.NET keeps an effect's flags for
		/// the host to read.
		/// </summary>
		protected PropertyBasedEffect(string name, Image image, string subMenuName, EffectFlags flags)
		{
			Name = name;
			Image = image;
			SubMenuName = subMenuName;
		}

		public string Name { get; }
		public Image Image { get; }
		public string SubMenuName { get; }
		public EffectEnvironmentParameters EnvironmentParameters { get; set; }
		protected RenderArgs DstArgs { get; private set; }
		protected RenderArgs SrcArgs { get; private set; }

		public PropertyCollection CreatePropertyCollection()
		{
			return OnCreatePropertyCollection();
		}

		/// <summary>
		/// This stub wraps the surfaces and calls OnRender in one step, while Paint.NET hands an
		/// effect its RenderArgs in a separate setup call before rendering.
		/// </summary>
		public void Render(Surface dst, Surface src, Rectangle[] rois, int startIndex, int length)
		{
			DstArgs = new RenderArgs(dst);
			SrcArgs = new RenderArgs(src);
			OnRender(rois, startIndex, length);
		}

		protected abstract PropertyCollection OnCreatePropertyCollection();

		protected abstract void OnRender(Rectangle[] rois, int startIndex, int length);
	}
}

namespace PaintDotNet.PropertySystem
{
	public abstract class Property
	{
	}

	public class PropertyCollection : List<Property>
	{
		public PropertyCollection(IEnumerable<Property> properties)
			: base(properties)
		{
		}
	}
}
