-- Smart shelves: the stations of type 3 (mon_stations, mon_station_types), the books each reports
-- (mon_book_shelves_stats: is_online on the shelf now, count_takes times taken) and their returns
-- (mon_stations_event_histories, event 6 of the list atop Stations.sql). Editing, statistics and
-- monitoring are the stations' functions. Periods are whole days: p_date_start and p_date_end are
-- inclusive, null is open. This file runs before Stations.sql, so a function here calling one of its is plpgsql.

-- The owner's smart shelves (of one library when p_library_id is given), as web_stations_get lists stations.
CREATE OR REPLACE FUNCTION public.web_smart_shelves_get(p_library_id uuid, p_owner_id uuid)
RETURNS TABLE (id uuid, name text, sn text, station_type_id integer, station_type_name text, library_id uuid,
               library_name text, ip text, coordinates text, last_update timestamp, date_created timestamp)
LANGUAGE plpgsql STABLE AS $$
BEGIN
    RETURN QUERY SELECT s.* FROM public.web_stations_get(p_library_id, p_owner_id) s WHERE s.station_type_id = 3;
END
$$;

-- The books the owner's shelf reports, each on the shelf or not and how often taken, searched in code
-- and name, paged.
CREATE OR REPLACE FUNCTION public.web_smart_shelf_books_online_get(p_station_id uuid, p_owner_id uuid,
                                                                   p_search_string text, p_rows_on_page integer,
                                                                   p_rows_offset integer)
RETURNS TABLE (id integer, book_code text, book_name text, authors_name text, is_online boolean, count_takes integer,
               rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT b.id, b.book_code, b.book_name, b.authors_name, st.is_online, st.count_takes, (count(*) OVER ())::integer
    FROM public.mon_book_shelves_stats st
    JOIN public.lib_books b ON b.id = st.book_id
    JOIN public.mon_stations s ON s.id = st.station_id
    JOIN public.lib_libraries l ON l.id = s.library_id
    WHERE st.station_id = p_station_id AND l.owner_id = p_owner_id
      AND (p_search_string IS NULL OR concat_ws(' ', b.book_code, b.book_name) ILIKE '%' || p_search_string || '%')
    ORDER BY b.book_name, st.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;

-- One row summing the owner's shelf's books: all, on the shelf, off it, and their takes.
CREATE OR REPLACE FUNCTION public.web_smart_shelf_dashboard_get(p_station_id uuid, p_owner_id uuid)
RETURNS TABLE (books_count integer, books_online_count integer, books_offline_count integer, count_takes integer)
LANGUAGE sql STABLE AS $$
    SELECT count(*)::integer, (count(*) FILTER (WHERE st.is_online))::integer,
           (count(*) FILTER (WHERE NOT st.is_online))::integer, coalesce(sum(st.count_takes), 0)::integer
    FROM public.mon_book_shelves_stats st
    JOIN public.mon_stations s ON s.id = st.station_id
    JOIN public.lib_libraries l ON l.id = s.library_id
    WHERE st.station_id = p_station_id AND l.owner_id = p_owner_id;
$$;

-- The owner's shelf's return events of the period, searched in reader code and message, newest first,
-- paged.
CREATE OR REPLACE FUNCTION public.web_smart_shelf_returns_get(p_station_id uuid, p_owner_id uuid, p_date_start timestamp,
                                                              p_date_end timestamp, p_search_string text,
                                                              p_rows_on_page integer, p_rows_offset integer)
RETURNS TABLE (id integer, date_event timestamp, user_code text, message text, count integer, rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT h.id, h.date_event, h.user_code, h.message, h.count, (count(*) OVER ())::integer
    FROM public.mon_stations_event_histories h
    JOIN public.mon_stations s ON s.id = h.station_id
    JOIN public.lib_libraries l ON l.id = s.library_id
    WHERE h.station_id = p_station_id AND l.owner_id = p_owner_id AND h.event_id = 6
      AND (p_date_start IS NULL OR h.date_event::date >= p_date_start::date)
      AND (p_date_end IS NULL OR h.date_event::date <= p_date_end::date)
      AND (p_search_string IS NULL OR concat_ws(' ', h.user_code, h.message) ILIKE '%' || p_search_string || '%')
    ORDER BY h.date_event DESC, h.id DESC
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;
