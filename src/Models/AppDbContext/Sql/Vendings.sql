-- Vending mini-libraries: an sk_safekeepers row with the mon_stations row of the same id (station type 7).
-- Their books are sk_vending_books (put in by an administrator's card, taken by a reader: user_code,
-- date_out). The list, orders and administrators' bindings are the safekeepers' functions called with
-- type 7 (AppDbContext.Vendings.cs). Periods are whole days: p_date_start and p_date_end are inclusive.

-- The books in the owner's vending now (as its device reads them), searched in code and name, paged.
CREATE OR REPLACE FUNCTION public.web_vending_state_get(p_station_id uuid, p_owner_id uuid, p_search_string text,
                                                        p_rows_on_page integer, p_rows_offset integer)
RETURNS TABLE (id integer, vending_station_id uuid, cell_number integer, book_name text, book_code text,
               master_id integer, user_code text, date_in timestamp, book_rate integer, book_rate_count integer,
               rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT b.*, (count(*) OVER ())::integer
    FROM public.mon_stations s
    JOIN public.lib_libraries l ON l.id = s.library_id
    CROSS JOIN LATERAL public.it_vending_books_get(s.sn) b
    WHERE s.id = p_station_id AND l.owner_id = p_owner_id
      AND (p_search_string IS NULL OR concat_ws(' ', b.book_code, b.book_name) ILIKE '%' || p_search_string || '%')
    ORDER BY b.cell_number, b.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;

-- The books put into or taken out of the owner's vendings (of one library when p_library_id is given)
-- in the period, with the administrator card's names, searched in vending, library, cell, book, card
-- and reader, sorted by result column and paged.
CREATE OR REPLACE FUNCTION public.web_vendings_history_get(p_library_id uuid, p_owner_id uuid, p_date_start timestamp,
                                                           p_date_end timestamp, p_search_string text,
                                                           p_sort_id integer, p_sort_direction integer,
                                                           p_rows_on_page integer, p_rows_offset integer)
RETURNS TABLE (id integer, vending_id uuid, vending_name text, library_id uuid, library_name text, cell_number integer,
               book_code text, book_name text, master_fio text, date_in timestamp, user_code text, date_out timestamp,
               rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT r.*, (count(*) OVER ())::integer
    FROM (SELECT v.id, v.vending_station_id, s.name AS vending_name, s.library_id, l.name AS library_name,
                 v.cell_number, v.book_code, v.book_name,
                 nullif(concat_ws(' ', m.last_name, m.first_name, m.second_name), '') AS master_fio, v.date_in,
                 v.user_code, v.date_out
          FROM public.sk_vending_books v
          JOIN public.mon_stations s ON s.id = v.vending_station_id
          JOIN public.lib_libraries l ON l.id = s.library_id
          JOIN public.sk_masters_rfids m ON m.id = v.master_id
          CROSS JOIN LATERAL (SELECT coalesce(p_date_start::date, '-infinity') AS d1,
                                     coalesce(p_date_end::date, 'infinity') AS d2) p
          WHERE l.owner_id = p_owner_id AND (p_library_id IS NULL OR s.library_id = p_library_id)
            AND (v.date_in::date BETWEEN p.d1 AND p.d2 OR v.date_out::date BETWEEN p.d1 AND p.d2)
            AND (p_search_string IS NULL
                 OR concat_ws(' ', s.name, l.name, v.cell_number, v.book_code, v.book_name, m.last_name, m.first_name,
                              m.second_name, v.user_code) ILIKE '%' || p_search_string || '%')) r
    ORDER BY (CASE coalesce(p_sort_id, 1)
                  WHEN 2 THEN rank() OVER (ORDER BY r.vending_station_id)
                  WHEN 3 THEN rank() OVER (ORDER BY r.vending_name)
                  WHEN 4 THEN rank() OVER (ORDER BY r.library_id)
                  WHEN 5 THEN rank() OVER (ORDER BY r.library_name)
                  WHEN 6 THEN rank() OVER (ORDER BY r.cell_number)
                  WHEN 7 THEN rank() OVER (ORDER BY r.book_code)
                  WHEN 8 THEN rank() OVER (ORDER BY r.book_name)
                  WHEN 9 THEN rank() OVER (ORDER BY r.master_fio)
                  WHEN 10 THEN rank() OVER (ORDER BY r.date_in)
                  WHEN 11 THEN rank() OVER (ORDER BY r.user_code)
                  WHEN 12 THEN rank() OVER (ORDER BY r.date_out)
                  ELSE rank() OVER (ORDER BY r.id) END) * CASE WHEN p_sort_direction = 1 THEN -1 ELSE 1 END,
             r.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;
