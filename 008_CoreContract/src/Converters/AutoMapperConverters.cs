/*
 * Lets AutoMapper turn a string into a SqlGeometry by calling the ToSqlGeometry extension on it;
 * the outer class only hosts this converter.
 */
using AutoMapper;
using Microsoft.SqlServer.Types;
using Core.Common;

namespace Core.Contract.Converters
{
	public class AutoMapperConverters
	{
		public class GeomtryTypeConverter : ITypeConverter<string, SqlGeometry>
		{
			public SqlGeometry Convert(string source, SqlGeometry destination, ResolutionContext context)
			{
				return source.ToSqlGeometry();
			}
		}

        public AutoMapperConverters()
        {
        }
    }
}
