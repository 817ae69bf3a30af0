/*
 * Stores the paging data of a response: the current page, rows per page, the total record count
 * and the total page count. All four values have public setters and are kept exactly as given.
 */
namespace Multiplayer
{
	public class PaginationInfo
	{
		private int _page;
		private int _rows_per_page;
		private int _total_count;
		private int _total_pages;

		public PaginationInfo()
		{
			_page = 0;
			_rows_per_page = 0;
			_total_count = 0;
			_total_pages = 0;
		}

		public PaginationInfo(PaginationInfo paginationInfo)
		{
			_page = paginationInfo.page;
			_rows_per_page = paginationInfo.rowsPerPage;
			_total_count = paginationInfo.totalCount;
			_total_pages = paginationInfo.totalPages;
		}

		/// <summary>
		/// No check ties the values together; for example, 25 records at 10 rows per page could be
		/// stored with totalPages 0.
		/// </summary>
		public PaginationInfo(int page, int rowsPerPage, int totalCount, int totalPages)
		{
			_page = page;
			_rows_per_page = rowsPerPage;
			_total_count = totalCount;
			_total_pages = totalPages;
		}

		public int page { get { return _page; } set { _page = value; } }
		public int rowsPerPage { get { return _rows_per_page; } set { _rows_per_page = value; } }
		public int totalCount { get { return _total_count; } set { _total_count = value; } }
		public int totalPages { get { return _total_pages; } set { _total_pages = value; } }
	}
}
