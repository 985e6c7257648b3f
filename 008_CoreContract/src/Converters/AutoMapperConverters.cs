using AutoMapper;
using Microsoft.SqlServer.Types;
using Core.Common;

namespace Core.Contract.Converters
{
	public class AutoMapperConverters
	{
		public class GeomtryTypeConverter : TypeConverter<string, SqlGeometry>
		{
			protected override SqlGeometry ConvertCore(string source)
			{
				// Parsing rules, including null and malformed text, come from ToSqlGeometry.
				return source.ToSqlGeometry();
			}
		}

        public AutoMapperConverters()
        {
        }
    }
}
