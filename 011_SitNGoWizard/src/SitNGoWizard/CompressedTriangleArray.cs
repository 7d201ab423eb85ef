/*
 * Holds values in 0..1 for the upper triangle (row <= column) of a square of the given width,
 * packing it into width/2+1 rows by folding the short lower rows into the unused tail of upper
 * rows. Each cell holds one or more items as 16-bit fractions. GetValue maps a lower-triangle
 * request onto the stored half and derives item 2 from items 0 and 1. Save and both Load methods
 * walk the packed array in the same row, column, item order, so reading back needs an instance
 * built with the same width and item count.
 */
using System.IO;

namespace SitNGoWizard
{
    public class CompressedTriangleArray
    {
        private int m_width;
	private int m_itemCount;
        /// <summary>
        /// Indexed as [packed row, packed column, item]; each ushort is a value scaled by
        /// ushort.MaxValue.
        /// </summary>
        private ushort[,,] m_array;
	
	public CompressedTriangleArray( int width ) : this( width, 1 )
        {
        }
		
	public int Size
        {
            get
	    {
		    return m_width;
	    }
         }
		 
         public CompressedTriangleArray( int width, int itemCount )
         {
            m_width	  = width;
	    m_itemCount   = itemCount;
	    m_array	  = new ushort[ RowCount, m_width, m_itemCount ];
         }
         public double GetValue( int row, int column )
         {
            return GetValue( row, column, 0 );
         }
         public double GetValue( int row, int column, int item )
         {
	    double result = -1;
            
	    // The mirrored cell is read instead, and items 1 and 2 trade places, so asking for (3,1)
	    // item 1 returns item 2 of (1,3).
	    if ( row > column )
            {	
	            int t = row;
		    row    = column;
		    column = t;            
		    if ( item == 1 ) 
			    item = 2;
	            else if ( item == 2 ) 
		            item = 1;
            }
            int internalRow, internalColumn;
            if ( ToInternal ( row, column, out internalRow,
                                           out internalColumn ) )
            {
		    // Item 2 is never stored; it is whatever is left of 1 after items 0 and 1, so 0.25 and
		    // 0.5 give 0.25.
		    if ( item == 2 )
		    {
			result = 1.0 - UshortToDouble( m_array[ internalRow, internalColumn, 0 ] ) - UshortToDouble( m_array[ internalRow, internalColumn, 1 ] );
		    }
		    else
			result = UshortToDouble( m_array[ internalRow,
				                          internalColumn, item ] );
            }
			
            // Stays -1 when the index lies outside the square.
            return result;
         }
         public void SetValue( int row, int column, double value )
         {
            SetValue( row, column, 0, value );
         }
         /// <summary>
         /// Unlike GetValue there is no swap here, so row must not exceed column; indices outside
         /// the square are dropped silently.
         /// </summary>
         public void SetValue( int row, int column, int item, double value )
         {
         	int internalRow, internalColumn;
         	if ( ToInternal ( row, column, out internalRow, out internalColumn
                              ) )
         	{
                    m_array[ internalRow, internalColumn,
                             item ] = DoubleToUshort( value );
         	}
	 }
         public void Save( BinaryWriter writer )
         {
	    int rowCount = RowCount;
            for ( int row = 0; row < rowCount; row++ )
	    {
		for ( int column = 0; column < m_width; column++ )
	    	{
		    for ( int item = 0; item < m_itemCount; item++ )
		    	    writer.Write( m_array[ row, column, item ] );
		}	
	    }
         }
         public void Load( BinaryReader reader )
         {	
             int rowCount = RowCount;
	     for ( int row = 0; row < rowCount; row++ )		
             for ( int column = 0; column < m_width; column++ )
             for ( int item = 0; item < m_itemCount; item++ )
	     {
 	         m_array[ row, column, item ] = reader.ReadUInt16();	
	     }
         }

		 
	public void Load( ref byte[] data, ref int dataIndex )
	{
        
 	    int rowCount = RowCount;
	    for ( int row = 0; row < rowCount; row++ )
		
             for ( int column = 0; column < m_width; column++ )
             for ( int item = 0; item < m_itemCount; item++ )
	     {
	         // Two bytes, low byte first, the same layout BinaryWriter uses for a ushort;
	         // dataIndex ends just past the last byte read.
	         m_array[ row, column, item ] = (ushort)( data[ dataIndex++ ] + ( data[ dataIndex++ ] << 8 ) );
	     }	    
        }
		 
         private static double UshortToDouble( ushort n ) 
         {
           return ( n / ( (double)ushort.MaxValue ) );
         }
	 private static ushort DoubleToUshort( double x ) 
         {
            // The cast truncates, so 0.5 stores 32767 and reads back slightly under 0.5.
            return ( (ushort)( ( (double)ushort.MaxValue ) * x ) );
	 }

         private bool ToInternal( int row, int column,
                                  out int internalRow, out int internalColumn )
         {
            internalRow = internalColumn = -1;
            if ( ( 0 > row) || m_width <= row ||
                 0 > column || m_width <= column )
            {
                return false;
            }
            // Rows up to the middle shift left by their own index. Later rows have fewer cells and
            // reuse packed row width-row from the same column on. With width 4, cell (3,3) lands
            // at [1,3], the slot row 1 leaves free.
            if ( row <= m_width / 2 )
            {
                internalRow    = row;
                internalColumn = column - row;
            }
            else
            {
                internalRow    = m_width - row;
                internalColumn = column;
            }
            return true;
         }
         private int RowCount {
            get { return m_width / 2 + 1; }
         }

    }

}
