/*
 * Holds one data series of doubles along with its color and visibility. Samples are read and
 * written through the internal indexer, and Size reports the array length, or 0 when no array
 * exists.
 */
using System.Drawing;
using System.ComponentModel;

namespace Dratalin.HMI
{
	[TypeConverter(typeof(PlotTypeConverter))]
	public class Plot
	{
		#region constructors / destructor

		/// <summary>
		/// Records a length of 1000 but allocates no array, so Size reads 0 until Size or Data is
		/// set.
		/// </summary>
		public Plot()
		{
			this.m_length = 1000;
			this.m_color = Color.Red;
			this.m_visible = true;
		}

		public Plot(int bufferSize)
		{
			this.m_length = bufferSize;
			this.m_data = new double[m_length];
			this.m_color = Color.Red;
			this.m_visible = true;
		}

		public Plot(Color color, bool visible)
		{
			this.m_color = color;
			this.m_visible = visible;
		}

		#endregion
		/// <summary>
		/// Returns an empty string rather than the type name.
		/// </summary>
		public override string ToString()
		{
			return string.Empty;
		}
		private double[] m_data = null;
		private Color m_color;
		private int m_length;
		private int m_yIndex;
		private bool m_visible;

		internal double this[int index]
		{
			get
			{
				return m_data[index];
			}
			set
			{
				m_data[index] = value;
			}
		}

		#region properties
		[Browsable(false)]
		public double[] Data
		{
			get
			{
				return m_data;
			}
			set
			{
				m_data = value;
			}
		}

		[Description("The color used for this plot")]
		public Color Color
		{
			get
			{
				return m_color;
			}
			set
			{
				m_color = value;
			}
		}

		[Description("Determines if the graph is visible")]
		public bool Visible
		{
			get
			{
				return m_visible;
			}
			set
			{
				m_visible = value;
			}
		}

		[Browsable(false)]
		[Description("The y axis that this plot uses - NOT IMPLEMENTED")]
		public int YAxisIndex
		{
			get
			{
				return m_yIndex;
			}
			set
			{
				m_yIndex = 0;
			}
		}

		[Browsable(false)]
		public virtual int Size
		{
			get
			{
				if (m_data != null)
				{
					return m_data.Length;
				}
				else
				{
					return 0;
				}
			}
			set
			{
				// Setting Size allocates a new zero-filled array and discards any existing
				// samples.
				m_data = new double[value];
			}
		}

		#endregion
	}
}
