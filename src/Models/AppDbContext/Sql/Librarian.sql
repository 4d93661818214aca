-- Patrons (rdr_readers, photos in rdr_reader_photos) and the book catalogue (lib_books).

-- A patron's photo is the newest of its photo rows that is not marked deleted.
CREATE OR REPLACE FUNCTION public.web_lib_readers_get(p_owner_id uuid, p_search_string text, p_sort_id integer,
                                                      p_sort_direction integer, p_rows_on_page integer,
                                                      p_rows_offset integer)
RETURNS TABLE (id integer, name text, abis_code text, rfid_code text, serial_number text, email text,
               date_created timestamp, photo bytea, rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT r.*, (count(*) OVER ())::integer
    FROM (SELECT x.id, x.name, x.abis_code, x.rfid_code, x.serial_number, x.email, x.date_created,
                 (SELECT p.photo FROM public.rdr_reader_photos p
                  WHERE p.reader_id = x.id AND NOT coalesce(p.is_deleted, false)
                  ORDER BY p.id DESC LIMIT 1) AS photo
          FROM public.rdr_readers x
          WHERE x.owner_id = p_owner_id
            AND (p_search_string IS NULL
                 OR concat_ws(' ', x.name, x.abis_code, x.rfid_code, x.serial_number, x.email)
                    ILIKE '%' || p_search_string || '%')) r
    ORDER BY (CASE coalesce(p_sort_id, 1)
                  WHEN 2 THEN rank() OVER (ORDER BY r.name)
                  WHEN 3 THEN rank() OVER (ORDER BY r.abis_code)
                  WHEN 4 THEN rank() OVER (ORDER BY r.rfid_code)
                  WHEN 5 THEN rank() OVER (ORDER BY r.serial_number)
                  WHEN 6 THEN rank() OVER (ORDER BY r.email)
                  WHEN 7 THEN rank() OVER (ORDER BY r.date_created)
                  WHEN 8 THEN rank() OVER (ORDER BY r.photo IS NOT NULL)
                  ELSE rank() OVER (ORDER BY r.id) END) * CASE WHEN p_sort_direction = 1 THEN -1 ELSE 1 END,
             r.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;

-- p_operation 1 adds a patron of the owner, 2 edits the owner's patron p_id; p_rowscount returns
-- the number of patrons written.
CREATE OR REPLACE FUNCTION public.web_lib_reader_modify(p_operation integer, p_id integer, p_name text,
                                                        p_abis_code text, p_rfid_code text, p_serial_number text,
                                                        p_email text, INOUT p_rowscount integer, p_owner_id uuid)
LANGUAGE plpgsql AS $$
BEGIN
    IF p_operation = 1 THEN
        INSERT INTO public.rdr_readers (date_created, name, abis_code, rfid_code, serial_number, email,
                                        is_rfid_code_valid, owner_id)
        VALUES (now(), p_name, p_abis_code, p_rfid_code, p_serial_number, p_email, false, p_owner_id);
    ELSIF p_operation = 2 THEN
        UPDATE public.rdr_readers
        SET name = p_name, abis_code = p_abis_code, rfid_code = p_rfid_code, serial_number = p_serial_number,
            email = p_email
        WHERE id = p_id AND owner_id = p_owner_id;
    END IF;
    GET DIAGNOSTICS p_rowscount = ROW_COUNT;
END
$$;

-- Sets the patron's extra RFID card; null removes it.
CREATE OR REPLACE FUNCTION public.web_reader_rfid_code_set(p_patron_id integer, p_rfid_code text)
RETURNS void
LANGUAGE sql AS $$
    UPDATE public.rdr_readers SET rfid_code = p_rfid_code WHERE id = p_patron_id;
$$;

-- Sets the patron's photo; null marks its photos deleted.
CREATE OR REPLACE FUNCTION public.web_reader_photo_modify(p_patron_id integer, p_photo bytea)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE public.rdr_reader_photos SET is_deleted = true
    WHERE reader_id = p_patron_id AND NOT coalesce(is_deleted, false);
    IF p_photo IS NOT NULL THEN
        INSERT INTO public.rdr_reader_photos (date_created, reader_id, photo, is_deleted)
        VALUES (now(), p_patron_id, p_photo, false);
    END IF;
END
$$;

CREATE OR REPLACE FUNCTION public.web_readers_stats_get(p_owner_id uuid)
RETURNS TABLE (readers_count integer, with_rfid_count integer, with_photo_count integer, with_email_count integer)
LANGUAGE sql STABLE AS $$
    SELECT count(*)::integer,
           (count(*) FILTER (WHERE coalesce(x.rfid_code, '') <> ''))::integer,
           (count(*) FILTER (WHERE EXISTS (SELECT 1 FROM public.rdr_reader_photos p
                                           WHERE p.reader_id = x.id AND NOT coalesce(p.is_deleted, false)
                                             AND p.photo IS NOT NULL)))::integer,
           (count(*) FILTER (WHERE coalesce(x.email, '') <> ''))::integer
    FROM public.rdr_readers x
    WHERE x.owner_id = p_owner_id;
$$;

-- The books of the owner's libraries (one library when p_library_id is given), searched in code,
-- name and authors, in the order they were added, paged.
CREATE OR REPLACE FUNCTION public.web_lib_books_get(p_owner_id uuid, p_library_id uuid, p_search_string text,
                                                    p_rows_on_page integer, p_rows_offset integer)
RETURNS TABLE (id integer, library_id uuid, library_name text, book_code text, book_name text, authors_name text,
               book_place text, date_created timestamp, date_updated timestamp, rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT b.id, b.library_id, l.name, b.book_code, b.book_name, b.authors_name, b.book_place, b.date_created,
           b.date_updated, (count(*) OVER ())::integer
    FROM public.lib_books b
    JOIN public.lib_libraries l ON l.id = b.library_id
    WHERE l.owner_id = p_owner_id
      AND (p_library_id IS NULL OR b.library_id = p_library_id)
      AND (p_search_string IS NULL
           OR concat_ws(' ', b.book_code, b.book_name, b.authors_name) ILIKE '%' || p_search_string || '%')
    ORDER BY b.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;
